/*
 * Wraps a concrete setting for the Python API and exposes its key by reading Key.Value, returning
 * an empty string when that value is null.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {

    public class BaseSettingProxy<T> : BaseProxy<T> where T : Norrovio.OntologyDesigner.Specialized.Ontology.BaseSetting {

        protected BaseSettingProxy(T item, ProxyContext context) : base(item, context) { }

        public string Key {
            get { return proxiedObject.Key.Value ?? ""; }
        }
    }
}
