/*
 * Wraps a stored int setting for scripts. Value reads the int held inside the setting's Value
 * wrapper on every access, and Create is the only way to build one.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class IntSettingProxy : BaseSettingProxy<IntSetting>, IIntSettingProxy
	{
		private IntSettingProxy(IntSetting setting, ProxyContext context)
			: base(setting, context) { }

		public static IIntSettingProxy Create(IntSetting setting, ProxyContext context)
		{
			return new IntSettingProxy(setting, context);
		}

		public int Value { get { return proxiedObject.Value.Value; } }
	}
}
