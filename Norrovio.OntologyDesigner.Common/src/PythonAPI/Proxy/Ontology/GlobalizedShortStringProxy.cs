/*
 * Wraps one GlobalizedShortString for the Python API, exposing its locale identifier and its name,
 * with a null name returned as an empty string.
 */
using Common=Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class GlobalizedShortStringProxy : BaseProxy<GlobalizedShortString>, IGlobalizedShortStringProxy
    {
        private GlobalizedShortStringProxy(GlobalizedShortString item, ProxyContext context) : base(item, context) { }

        public static GlobalizedShortStringProxy Create(GlobalizedShortString item, ProxyContext context)
        {
            return new GlobalizedShortStringProxy(item, context);
        }

        /// <summary>
        /// Returns the stored LCID, the Windows locale identifier, unchanged as an int.
        /// </summary>
        public int Lcid
        {
            get
            {
                return this.proxiedObject.LCID.Value;
            }
        }

        public string Name
        {
            get
            {
                return this.proxiedObject.Name.Value ?? "";
            }
        }
    }
}
