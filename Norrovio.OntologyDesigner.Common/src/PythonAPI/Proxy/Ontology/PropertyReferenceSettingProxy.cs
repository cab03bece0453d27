/*
 * Wraps a stored property reference setting for scripts. On every read, Value takes the inner
 * value of the setting's Value wrapper and wraps that property with PropertyProxy.Create, using
 * the same context.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class PropertyReferenceSettingProxy : BaseSettingProxy<PropertyReferenceSetting>, IPropertyReferenceSettingProxy
	{
		private PropertyReferenceSettingProxy(PropertyReferenceSetting setting, ProxyContext context)
			: base(setting, context) { }

		public static IPropertyReferenceSettingProxy Create(PropertyReferenceSetting setting, ProxyContext context)
		{
			return new PropertyReferenceSettingProxy(setting, context);
		}

		public IPropertyProxy Value { get { return PropertyProxy.Create(proxiedObject.Value.Value, context); } }
	}
}
