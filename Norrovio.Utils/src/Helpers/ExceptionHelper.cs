/*
 * Walks an exception and its InnerException chain, outermost first, one message per line. A null
 * exception gives an empty string.
 */
using System;
using System.Text;

namespace Norrovio.Utils.Helpers
{
    public static class ExceptionHelper
    {
        public static string GetNestedMessages(this Exception e)
        {
            var exc = e;
            var messages = new StringBuilder();
            while (exc != null)
            {
                messages.AppendLine(exc.Message);
                exc = exc.InnerException;
            }
            return messages.ToString();
        }
    }
}
