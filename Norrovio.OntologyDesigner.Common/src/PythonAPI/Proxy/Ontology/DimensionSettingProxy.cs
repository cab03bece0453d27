/*
 * Exposes a dimension setting, typed as a System.Web Unit, to Python scripts through
 * IDimensionSettingProxy. The concrete form returns the stored Unit. The definition form returns
 * its default Unit.
 */
using System.Net.Mail;
using System.Web;
using System.Web.UI.WebControls;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
	public class DimensionSettingProxy : BaseSettingProxy<DimensionSetting>, IDimensionSettingProxy {

        private DimensionSettingProxy(DimensionSetting setting, ProxyContext context) : base(setting, context) { }

        public static IDimensionSettingProxy Create(DimensionSetting setting, ProxyContext context) {
			return new DimensionSettingProxy(setting, context);
        }

        public Unit Value {
            // Unwraps Value.Value, so scripts get the Unit struct itself, including its number and
            // unit type.
            get { return proxiedObject.Value.Value; }
        }
    }

	public class DimensionSettingInfoProxy : BaseSettingInfoProxy<DimensionSettingInfo>, IDimensionSettingProxy {

		private DimensionSettingInfoProxy(DimensionSettingInfo info, ProxyContext context) : base(info, context) { }

		public static IDimensionSettingProxy Create(DimensionSettingInfo info, ProxyContext context) {
			return new DimensionSettingInfoProxy(info, context);
		}

		public Unit Value {
			// Definitions carry only a default, which is returned as the value.
			get { return proxiedObject.DefaultValue; }
		}
	}

}
