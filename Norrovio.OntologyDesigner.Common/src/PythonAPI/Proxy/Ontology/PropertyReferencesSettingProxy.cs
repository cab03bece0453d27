/*
 * Wraps a stored property references setting for scripts. On every read, Value wraps the setting's
 * Properties in a collection proxy through PropertyReferenceCollectionProxy.Create, passing this
 * proxy's context along.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class PropertyReferencesSettingProxy : BaseSettingProxy<PropertyReferencesSetting>, IPropertyReferencesSettingProxy
	{
		private PropertyReferencesSettingProxy(PropertyReferencesSetting setting, ProxyContext context)
			: base(setting, context) { }

		public static IPropertyReferencesSettingProxy Create(PropertyReferencesSetting setting, ProxyContext context)
		{
			return new PropertyReferencesSettingProxy(setting, context);
		}

		public IPropertyReferenceCollectionProxy Value { get { return PropertyReferenceCollectionProxy.Create(proxiedObject.Properties, context); } }
	}
}
