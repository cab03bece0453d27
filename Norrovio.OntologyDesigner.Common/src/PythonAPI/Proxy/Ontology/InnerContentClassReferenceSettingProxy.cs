/*
 * Exposes a setting that points to an inner content class, behind
 * IInnerContentClassReferenceSettingProxy. The concrete form follows the reference to a
 * ContentClassProxy. The definition form has nothing to follow and yields null.
 */
using System.Net.Mail;
using System.Web;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
	public class InnerContentClassReferenceSettingProxy : BaseSettingProxy<InnerContentClassReferenceSetting>, IInnerContentClassReferenceSettingProxy {

        private InnerContentClassReferenceSettingProxy(InnerContentClassReferenceSetting setting, ProxyContext context) : base(setting, context) { }

        public static IInnerContentClassReferenceSettingProxy Create(InnerContentClassReferenceSetting setting, ProxyContext context) {
			return new InnerContentClassReferenceSettingProxy(setting, context);
        }

        public IContentClassProxy Value {
			// Unwraps Value.Value to reach the referenced class and wraps it in the same
			// ContentClassProxy type used for ordinary class references.
			get { return ContentClassProxy.Create(proxiedObject.Value.Value, context); }
        }
    }

	public class InnerContentClassReferenceSettingInfoProxy : BaseSettingInfoProxy<InnerContentClassReferenceSettingInfo>, IInnerContentClassReferenceSettingProxy {

		private InnerContentClassReferenceSettingInfoProxy(InnerContentClassReferenceSettingInfo info, ProxyContext context) : base(info, context) { }

		public static IInnerContentClassReferenceSettingProxy Create(InnerContentClassReferenceSettingInfo info, ProxyContext context) {
			return new InnerContentClassReferenceSettingInfoProxy(info, context);
		}

		public IContentClassProxy Value {
			// A definition references no inner class, so null is returned.
			get { return null; }
		}
	}
}
