/*
 * Wraps a setting definition for the Python API and exposes its Key, returning an empty string
 * when the key is null.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {

	public class BaseSettingInfoProxy<T> : BaseProxy<T> where T : Norrovio.OntologyDesigner.Specialized.Settings.BaseSettingInfo{

		protected BaseSettingInfoProxy(T item, ProxyContext context) : base(item, context) { }

		public string Key {
			get { return proxiedObject.Key ?? ""; }
		}
	}
}
