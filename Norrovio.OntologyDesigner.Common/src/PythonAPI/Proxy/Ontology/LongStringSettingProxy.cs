/*
 * Wraps a stored long string setting for scripts. Value reads the inner value held by the
 * setting's Value wrapper and returns an empty string when that inner value is null.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class LongStringSettingProxy : BaseSettingProxy<LongStringSetting>, ILongStringSettingProxy
	{
		private LongStringSettingProxy(LongStringSetting setting, ProxyContext context)
			: base(setting, context) { }

		public static ILongStringSettingProxy Create(LongStringSetting setting, ProxyContext context)
		{
			return new LongStringSettingProxy(setting, context);
		}

		public string Value { get { return proxiedObject.Value.Value ?? ""; } }
	}
}
