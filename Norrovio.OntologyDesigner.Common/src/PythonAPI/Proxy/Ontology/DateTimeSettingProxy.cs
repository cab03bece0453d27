/*
 * Exposes a date-time setting to Python scripts in two forms that share IDateTimeSettingProxy. The
 * concrete form returns the stored value. The definition form returns the declared default.
 */
using System;
using System.Net.Mail;
using System.Web;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    public class DateTimeSettingProxy : BaseSettingProxy<DateTimeSetting>, IDateTimeSettingProxy {

        private DateTimeSettingProxy(DateTimeSetting setting, ProxyContext context) : base(setting, context) { }

        public static IDateTimeSettingProxy Create(DateTimeSetting setting, ProxyContext context) {
            return new DateTimeSettingProxy(setting, context);
        }

        public DateTime Value {
            // Unwraps the stored value through Value.Value to give the script a plain DateTime.
            get { return proxiedObject.Value.Value; }
        }
    }

	public class DateTimeSettingInfoProxy : BaseSettingInfoProxy<DateTimeSettingInfo>, IDateTimeSettingProxy {

		private DateTimeSettingInfoProxy(DateTimeSettingInfo info, ProxyContext context) : base(info, context) { }

		public static IDateTimeSettingProxy Create(DateTimeSettingInfo info, ProxyContext context) {
			return new DateTimeSettingInfoProxy(info, context);
		}

		public DateTime Value {
			// A definition has no stored value, so its default stands in for it.
			get { return proxiedObject.DefaultValue; }
		}
	}
}
