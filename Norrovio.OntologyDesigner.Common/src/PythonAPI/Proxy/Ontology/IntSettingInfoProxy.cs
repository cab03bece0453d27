/*
 * Presents an int setting info to scripts through the same interface as a stored int setting.
 * Value is the info's DefaultValue, and Create is the only way to build one.
 */
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class IntSettingInfoProxy : BaseSettingInfoProxy<IntSettingInfo>, IIntSettingProxy
	{
		private IntSettingInfoProxy(IntSettingInfo info, ProxyContext context)
			: base(info, context) { }

		public static IIntSettingProxy Create(IntSettingInfo info, ProxyContext context)
		{
			return new IntSettingInfoProxy(info, context);
		}

		public int Value { get { return proxiedObject.DefaultValue; } }
	}
}
