/*
 * Exposes a setting that holds several content class references, behind
 * IContentClassReferencesSettingProxy. The concrete form wraps the setting's class list as a
 * collection proxy. The definition form always yields an empty collection.
 */
using System.Net.Mail;
using System.Web;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
	public class ContentClassReferencesSettingProxy : BaseSettingProxy<ContentClassReferencesSetting>, IContentClassReferencesSettingProxy {

        private ContentClassReferencesSettingProxy(ContentClassReferencesSetting setting, ProxyContext context) : base(setting, context) { }

        public static IContentClassReferencesSettingProxy Create(ContentClassReferencesSetting setting, ProxyContext context) {
			return new ContentClassReferencesSettingProxy(setting, context);
        }

        public IContentClassReferenceCollectionProxy Value {
            // Reads the Classes list instead of a Value wrapper and wraps it again on every
            // access. Changes made to the underlying list show up on the next read.
            get { return ContentClassReferenceCollectionProxy.Create(proxiedObject.Classes, context); }
        }
    }

	public class ContentClassReferencesSettingInfoProxy : BaseSettingInfoProxy<ContentClassReferencesSettingInfo>, IContentClassReferencesSettingProxy {

		private ContentClassReferencesSettingInfoProxy(ContentClassReferencesSettingInfo info, ProxyContext context) : base(info, context) { }

		public static IContentClassReferencesSettingProxy Create(ContentClassReferencesSettingInfo info, ProxyContext context) {
			return new ContentClassReferencesSettingInfoProxy(info, context);
		}

		public IContentClassReferenceCollectionProxy Value {
			// Returns an empty collection instead of null, so scripts can iterate or take Count
			// without a null check. The single-reference definition proxies return null instead.
			get { return ContentClassReferenceCollectionProxy.CreateEmpty(context); }
		}
	}
}
