/*
 * Exposes a setting that points to one content class, either as a concrete setting or as a setting
 * definition, behind IContentClassReferenceSettingProxy. The concrete form follows the reference
 * to a class proxy. The definition form has nothing to follow.
 */
using System.Net.Mail;
using System.Web;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    public class ContentClassReferenceSettingProxy : BaseSettingProxy<ContentClassReferenceSetting>, IContentClassReferenceSettingProxy {

        private ContentClassReferenceSettingProxy(ContentClassReferenceSetting setting, ProxyContext context) : base(setting, context) { }

        public static IContentClassReferenceSettingProxy Create(ContentClassReferenceSetting setting, ProxyContext context) {
            return new ContentClassReferenceSettingProxy(setting, context);
        }

        public IContentClassProxy Value {
            // Builds a new ContentClassProxy on every read from the referenced class, passing
            // along the same context. Two reads give two separate proxy objects.
            get { return ContentClassProxy.Create(proxiedObject.Value.Value, context); }
        }
    }

	public class ContentClassReferenceSettingInfoProxy : BaseSettingInfoProxy<ContentClassReferenceSettingInfo>, IContentClassReferenceSettingProxy {

		private ContentClassReferenceSettingInfoProxy(ContentClassReferenceSettingInfo info, ProxyContext context) : base(info, context) { }

		public static IContentClassReferenceSettingProxy Create(ContentClassReferenceSettingInfo info, ProxyContext context) {
			return new ContentClassReferenceSettingInfoProxy(info, context);
		}

		public IContentClassProxy Value {
			// A definition names no class, so scripts receive null here and must test for it
			// before using the result.
			get { return null; }
		}
	}
}
