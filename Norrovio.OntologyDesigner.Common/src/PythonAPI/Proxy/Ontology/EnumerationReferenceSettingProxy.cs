/*
 * Exposes a setting that points to an enumeration, behind IEnumerationReferenceSettingProxy. The
 * concrete form follows the reference to an enumeration proxy. The definition form has no
 * reference and yields null.
 */
using System.Net.Mail;
using System.Web;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
	public class EnumerationReferenceSettingProxy : BaseSettingProxy<EnumerationReferenceSetting>, IEnumerationReferenceSettingProxy {

        private EnumerationReferenceSettingProxy(EnumerationReferenceSetting setting, ProxyContext context) : base(setting, context) { }

        public static IEnumerationReferenceSettingProxy Create(EnumerationReferenceSetting setting, ProxyContext context) {
			return new EnumerationReferenceSettingProxy(setting, context);
        }

        public IEnumerationProxy Value {
            // Creates a fresh EnumerationProxy on every read from the referenced enumeration,
            // sharing this proxy's context.
            get { return EnumerationProxy.Create(proxiedObject.Value.Value, context); }
        }
    }

	public class EnumerationReferenceSettingInfoProxy : BaseSettingInfoProxy<EnumerationReferenceSettingInfo>, IEnumerationReferenceSettingProxy {

		private EnumerationReferenceSettingInfoProxy(EnumerationReferenceSettingInfo info, ProxyContext context) : base(info, context) { }

		public static IEnumerationReferenceSettingProxy Create(EnumerationReferenceSettingInfo info, ProxyContext context) {
			return new EnumerationReferenceSettingInfoProxy(info, context);
		}

		public IEnumerationProxy Value {
			// A definition points to no enumeration, so null is returned and callers must check
			// for it.
			get { return null; }
		}
	}
}
