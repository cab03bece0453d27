/*
 * Throws ArgumentNullException with paramName when obj is null. As an extension, it can be called
 * on a null reference.
 */
using System;

namespace Norrovio.Utils.Helpers
{
    public static class ObjectHelper
    {
        public static void CheckNotNull(this Object obj, string paramName)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(paramName);
            }
        }
    }
}
