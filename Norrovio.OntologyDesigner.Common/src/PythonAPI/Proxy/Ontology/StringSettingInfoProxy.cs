/*
 * Presents a string setting info to scripts through the same interface as a stored string setting.
 * Value is the info's DefaultValue, with null turned into an empty string.
 */
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class StringSettingInfoProxy : BaseSettingInfoProxy<StringSettingInfo>, IStringSettingProxy
	{
		private StringSettingInfoProxy(StringSettingInfo info, ProxyContext context)
			: base(info, context) { }

		public static IStringSettingProxy Create(StringSettingInfo info, ProxyContext context)
		{
			return new StringSettingInfoProxy(info, context);
		}

		public string Value { get { return proxiedObject.DefaultValue ?? ""; } }
	}
}
