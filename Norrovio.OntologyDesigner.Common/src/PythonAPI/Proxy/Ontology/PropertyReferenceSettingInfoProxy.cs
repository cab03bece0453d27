/*
 * Presents a property reference setting info to scripts through the same interface as
 * PropertyReferenceSettingProxy. Create is the only way to build one. Value refers to no property
 * and gives null.
 */
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class PropertyReferenceSettingInfoProxy : BaseSettingInfoProxy<PropertyReferenceSettingInfo>, IPropertyReferenceSettingProxy
	{
		private PropertyReferenceSettingInfoProxy(PropertyReferenceSettingInfo info, ProxyContext context)
			: base(info, context) { }

		public static IPropertyReferenceSettingProxy Create(PropertyReferenceSettingInfo info, ProxyContext context)
		{
			return new PropertyReferenceSettingInfoProxy(info, context);
		}

		public IPropertyProxy Value { get { return null; } }
	}
}
