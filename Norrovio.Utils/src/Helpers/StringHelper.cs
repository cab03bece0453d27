using System.Globalization;

namespace Norrovio.Utils.Helpers
{
    public static class StringHelper
    {
        /// <summary>
        /// Fills the placeholders of the format string ({0}, {1}, ...) with the given arguments.
        /// </summary>
        public static string FillWith(this string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }
    }
}
