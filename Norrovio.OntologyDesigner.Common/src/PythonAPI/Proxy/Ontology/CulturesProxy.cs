using System;
using System.Collections;
using System.Collections.Generic;

using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    /// <summary>
    /// Culture proxy
    /// </summary>
    public class CultureProxy: BaseProxy<Culture>, ICultureProxy {
        private CultureProxy( Culture culture, ProxyContext context ): base(culture, context) { }

        /// <summary>
        /// Culture proxy factory
        /// </summary>
        /// <param name="culture">Culture</param>
        /// <param name="context">Context</param>
        /// <returns>Culture proxy</returns>
        public static ICultureProxy Create( Culture culture, ProxyContext context ) {
            return new CultureProxy(culture, context);
        }

        /// <summary>
        /// LCID value
        /// </summary>
        public int Lcid {
            get {
                // Returned as stored; no check that it maps to a known culture.
                return proxiedObject.LCID.Value;
            }
        }

        /// <summary>
        /// Name value
        /// </summary>
        public string Name {
            get {
                return proxiedObject.Name.Value ?? "";
            }
        }
    }

    /// <summary>
    /// Cultures proxy
    /// </summary>
    public class CulturesProxy: BaseProxy<Cultures>, ICulturesProxy {
        /// <summary>
        /// The constructor is private; instances come only from Create.
        /// </summary>
        private CulturesProxy( Cultures cultures, ProxyContext context ): base(cultures, context) { }

        /// <summary>
        /// Enumerator support
        /// </summary>
        public IEnumerator<ICultureProxy> GetEnumerator() {
            // Enumeration uses the live Count and GetItem, so each culture is freshly wrapped.
            return new CollectionProxyEnumerator<ICultureProxy>(this);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return new CollectionProxyEnumerator<ICultureProxy>(this);
        }

        /// <summary>
        /// Cultures proxy factory
        /// </summary>
        /// <param name="cultures">Collection</param>
        /// <param name="context">Context</param>
        public static ICulturesProxy Create( Cultures cultures, ProxyContext context ) {
            return new CulturesProxy(cultures, context);
        }

        /// <summary>
        /// Get item by index
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Culture</returns>
        public ICultureProxy GetItem( int index ) {
            // Checked up front so scripts get ArgumentOutOfRangeException instead of whatever the
            // underlying collection throws.
            if( index < 0 || index >= proxiedObject.Count ) {
                throw new ArgumentOutOfRangeException("index");
            }

            return CultureProxy.Create(proxiedObject[index], context);
        }

        /// <summary>
        /// The number of cultures in the collection
        /// </summary>
        public int Count {
            get {
                return proxiedObject.Count;
            }
        }
    }
}
