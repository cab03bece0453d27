/*
 * Exposes a boolean setting to Python scripts in two forms that share IBooleanSettingProxy. One
 * reads the value stored on a concrete setting, and the other reads the default declared by a
 * setting definition. Both are built only through their static Create methods, because the
 * constructors are private.
 */
using System.Net.Mail;
using System.Web;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    public class BooleanSettingProxy : BaseSettingProxy<BooleanSetting>, IBooleanSettingProxy {

        private BooleanSettingProxy(BooleanSetting setting, ProxyContext context) : base(setting, context) { }

        public static IBooleanSettingProxy Create(BooleanSetting setting, ProxyContext context) {
            return new BooleanSettingProxy(setting, context);
        }

        public bool Value {
            // Unwraps the stored value through Value.Value, so the script sees a plain bool and
            // not the wrapper object.
            get { return proxiedObject.Value.Value; }
        }
    }

	public class BooleanSettingInfoProxy : BaseSettingInfoProxy<BooleanSettingInfo>, IBooleanSettingProxy {

		private BooleanSettingInfoProxy(BooleanSettingInfo info, ProxyContext context) : base(info, context) { }

		public static IBooleanSettingProxy Create(BooleanSettingInfo info, ProxyContext context) {
			return new BooleanSettingInfoProxy(info, context);
		}

		public bool Value {
			// A definition holds no stored value, so its declared default is returned in its
			// place.
			get { return proxiedObject.DefaultValue; }
		}
	}


}
