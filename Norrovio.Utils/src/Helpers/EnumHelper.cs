/*
 * Returns the first attribute of type T on the enum member named by the value. It returns null
 * when no member has that name or the member has no such attribute.
 */
namespace Norrovio.Utils.Helpers
{
    public static class EnumHelper
    {
        public static T GetAttribute<T, U>(this U enumValue) where T : class
        {
            var memInfo = enumValue.GetType().GetMember(enumValue.ToString());
            if (memInfo.Length == 0)
                return default(T);
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);

            return attributes.Length > 0 ? attributes[0] as T : default(T);
        }
    }
}
