/*
 * Wraps a GlobalizedKeyValue for the Python API, exposing its name, with null returned as an empty
 * string, and its strings as a collection proxy.
 */
using Common=Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class GlobalizedKeyValueProxy : BaseProxy<GlobalizedKeyValue>, IGlobalizedKeyValueProxy
    {
        private GlobalizedKeyValueProxy(GlobalizedKeyValue item, ProxyContext context) : base(item, context) { }

        public static GlobalizedKeyValueProxy Create(GlobalizedKeyValue item, ProxyContext context)
        {
            return new GlobalizedKeyValueProxy(item, context);
        }

        public string Name
        {
            get
            {
                return this.proxiedObject.Name.Value ?? "";
            }
        }


        /// <summary>
        /// The underlying member is named Strings; it is exposed here as Values, wrapped in a new
        /// proxy on each access.
        /// </summary>
        public IGlobalizedShortStringsProxy Values
        {
            get { return GlobalizedShortStringsProxy.Create(this.proxiedObject.Strings, context); }
        }
    }
}
