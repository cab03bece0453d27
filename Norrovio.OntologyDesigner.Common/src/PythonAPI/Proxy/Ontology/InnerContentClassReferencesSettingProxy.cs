/*
 * Wraps a stored inner content class references setting for scripts. The private constructor means
 * instances can only be made through Create, which returns the interface shared with the
 * info-based proxy. Value wraps the setting's Classes in a collection proxy on each read.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class InnerContentClassReferencesSettingProxy : BaseSettingProxy<InnerContentClassReferencesSetting>, IInnerContentClassReferencesSettingProxy
	{
		private InnerContentClassReferencesSettingProxy(InnerContentClassReferencesSetting setting, ProxyContext context)
			: base(setting, context) { }

		public static IInnerContentClassReferencesSettingProxy Create(InnerContentClassReferencesSetting setting, ProxyContext context)
		{
			return new InnerContentClassReferencesSettingProxy(setting, context);
		}

		public IContentClassReferenceCollectionProxy Value { get { return ContentClassReferenceCollectionProxy.Create(proxiedObject.Classes, context); } }
	}
}
