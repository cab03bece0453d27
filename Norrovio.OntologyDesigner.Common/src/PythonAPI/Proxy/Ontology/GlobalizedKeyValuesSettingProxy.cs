/*
 * Exposes a setting that holds globalized key-value pairs, behind
 * IGlobalizedKeyValuesSettingProxy. The concrete form wraps the setting's KeyValues. The
 * definition form has no pairs and yields null.
 */
using System.Net.Mail;
using System.Web;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    public class GlobalizedKeyValuesSettingProxy : BaseSettingProxy<GlobalizedKeyValuesSetting>, IGlobalizedKeyValuesSettingProxy {

        private GlobalizedKeyValuesSettingProxy(GlobalizedKeyValuesSetting setting, ProxyContext context) : base(setting, context) { }

        public static IGlobalizedKeyValuesSettingProxy Create(GlobalizedKeyValuesSetting setting, ProxyContext context) {
            return new GlobalizedKeyValuesSettingProxy(setting, context);
        }

        public IGlobalizedKeyValuesProxy Value {
            // Wraps KeyValues directly, not a Value wrapper, and creates a new
            // GlobalizedKeyValuesProxy on each access.
            get { return GlobalizedKeyValuesProxy.Create(proxiedObject.KeyValues, context); }
        }
    }

	public class GlobalizedKeyValuesSettingInfoProxy : BaseSettingInfoProxy<GlobalizedKeyValuesSettingInfo>, IGlobalizedKeyValuesSettingProxy {

		private GlobalizedKeyValuesSettingInfoProxy(GlobalizedKeyValuesSettingInfo info, ProxyContext context) : base(info, context) { }

		public static IGlobalizedKeyValuesSettingProxy Create(GlobalizedKeyValuesSettingInfo info, ProxyContext context) {
			return new GlobalizedKeyValuesSettingInfoProxy(info, context);
		}

		public IGlobalizedKeyValuesProxy Value {
			// Returns null instead of an empty collection. This differs from the content-class
			// references definition, which returns an empty collection, so scripts must check for
			// null here.
			get { return null; }
		}
	}
}
