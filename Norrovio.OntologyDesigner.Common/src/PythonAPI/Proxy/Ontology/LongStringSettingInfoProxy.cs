/*
 * Presents a long string setting info to scripts through the same interface as a stored setting.
 * Value is the info's DefaultValue, with null turned into an empty string so scripts always
 * receive a string.
 */
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class LongStringSettingInfoProxy : BaseSettingInfoProxy<LongStringSettingInfo>, ILongStringSettingProxy
	{
		private LongStringSettingInfoProxy(LongStringSettingInfo info, ProxyContext context)
			: base(info, context) { }

		public static ILongStringSettingProxy Create(LongStringSettingInfo info, ProxyContext context)
		{
			return new LongStringSettingInfoProxy(info, context);
		}

		public string Value { get { return proxiedObject.DefaultValue ?? ""; } }
	}
}
