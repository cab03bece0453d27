/*
 * Wraps a stored string setting for scripts. Value reads the inner value held by the setting's
 * Value wrapper and returns an empty string in place of null.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class StringSettingProxy : BaseSettingProxy<StringSetting>, IStringSettingProxy
	{
		private StringSettingProxy(StringSetting setting, ProxyContext context)
			: base(setting, context) { }

		public static IStringSettingProxy Create(StringSetting setting, ProxyContext context)
		{
			return new StringSettingProxy(setting, context);
		}

		public string Value { get { return proxiedObject.Value.Value ?? ""; } }
	}
}
