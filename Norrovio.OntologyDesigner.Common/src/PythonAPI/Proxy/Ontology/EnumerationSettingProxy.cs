/*
 * Exposes an enumeration setting as its chosen value string, behind IEnumerationSettingProxy. The
 * concrete form reads the stored choice. The definition form reads the default. Both give an empty
 * string instead of null.
 */
using System.Net.Mail;
using System.Web;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    public class EnumerationSettingProxy : BaseSettingProxy<EnumerationSetting>, IEnumerationSettingProxy {

        private EnumerationSettingProxy(EnumerationSetting setting, ProxyContext context) : base(setting, context) { }

        public static IEnumerationSettingProxy Create(EnumerationSetting setting, ProxyContext context) {
            return new EnumerationSettingProxy(setting, context);
        }

        public string Value {
            // A setting with no stored choice gives an empty string, so scripts can compare or
            // concatenate without a None check.
            get { return proxiedObject.Value.Value ?? ""; }
        }
    }

	public class EnumerationSettingInfoProxy : BaseSettingInfoProxy<EnumerationSettingInfo>, IEnumerationSettingProxy {

		private EnumerationSettingInfoProxy(EnumerationSettingInfo info, ProxyContext context) : base(info, context) { }

		public static IEnumerationSettingProxy Create(EnumerationSettingInfo info, ProxyContext context) {
			return new EnumerationSettingInfoProxy(info, context);
		}

		public string Value {
			// Treats a missing default the same way, giving an empty string so both forms behave
			// alike.
			get { return proxiedObject.DefaultValue ?? ""; }
		}
	}

}
