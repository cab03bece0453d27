/*
 * Exposes a setting that holds globalized short strings, behind
 * IGlobalizedShortStringSettingProxy. The concrete form wraps the setting's Strings. The
 * definition form yields null because it holds no strings.
 */
using System.Net.Mail;
using System.Web;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    public class GlobalizedShortStringSettingProxy : BaseSettingProxy<GlobalizedShortStringSetting>, IGlobalizedShortStringSettingProxy
    {
        private GlobalizedShortStringSettingProxy(GlobalizedShortStringSetting setting, ProxyContext context) : base(setting, context) { }

        public static IGlobalizedShortStringSettingProxy Create(GlobalizedShortStringSetting setting, ProxyContext context) {
            return new GlobalizedShortStringSettingProxy(setting, context);
        }

        public IGlobalizedShortStringsProxy Value
        {
            // Wraps the Strings member in a new GlobalizedShortStringsProxy on each read, passing
            // the shared context.
            get { return GlobalizedShortStringsProxy.Create(proxiedObject.Strings, context); }
        }

    }

	public class GlobalizedShortStringSettingInfoProxy : BaseSettingInfoProxy<GlobalizedShortStringSettingInfo>, IGlobalizedShortStringSettingProxy
	{
		private GlobalizedShortStringSettingInfoProxy(GlobalizedShortStringSettingInfo info, ProxyContext context) : base(info, context) { }

		public static IGlobalizedShortStringSettingProxy Create(GlobalizedShortStringSettingInfo info, ProxyContext context) {
			return new GlobalizedShortStringSettingInfoProxy(info, context);
		}

		public IGlobalizedShortStringsProxy Value
		{
			// A definition has no strings to expose, so scripts receive null and not an empty set.
			get { return null; }
		}

	}
}
