/*
 * Presents a property references setting info to scripts through the same interface as
 * PropertyReferencesSettingProxy, so callers need not tell the two apart. Create is the only way
 * to build one. Value gives null.
 */
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class PropertyReferencesSettingInfoProxy : BaseSettingInfoProxy<PropertyReferencesSettingInfo>, IPropertyReferencesSettingProxy
	{
		private PropertyReferencesSettingInfoProxy(PropertyReferencesSettingInfo info, ProxyContext context)
			: base(info, context) { }

		public static IPropertyReferencesSettingProxy Create(PropertyReferencesSettingInfo info, ProxyContext context)
		{
			return new PropertyReferencesSettingInfoProxy(info, context);
		}

		public IPropertyReferenceCollectionProxy Value { get { return null; } }
	}
}
