/*
 * Presents a content class references setting that has only its info, with no stored value,
 * through the same script interface as InnerContentClassReferencesSettingProxy. It is built only
 * through Create, which returns that interface. Value always gives the collection returned by
 * CreateEmpty, built with this proxy's context.
 */
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class InnerContentClassReferencesSettingInfoProxy : BaseSettingInfoProxy<InnerContentClassReferencesSettingInfo>, IInnerContentClassReferencesSettingProxy
	{
		private InnerContentClassReferencesSettingInfoProxy(InnerContentClassReferencesSettingInfo info, ProxyContext context)
			: base(info, context) { }

		public static IInnerContentClassReferencesSettingProxy Create(InnerContentClassReferencesSettingInfo info, ProxyContext context)
		{
			return new InnerContentClassReferencesSettingInfoProxy(info, context);
		}

		/// <summary>
		/// Each read calls CreateEmpty again, so scripts get an empty collection rather than null.
		/// </summary>
		public IContentClassReferenceCollectionProxy Value { get { return ContentClassReferenceCollectionProxy.CreateEmpty(context); } }
	}
}
