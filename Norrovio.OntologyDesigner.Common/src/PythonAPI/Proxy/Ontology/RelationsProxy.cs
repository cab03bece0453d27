/*
 * Presents a Relations list to Python scripts as an indexable, countable collection of relation
 * proxies. Items are wrapped only when requested by index. Enumeration is delegated to
 * CollectionProxyEnumerator over this object.
 */
using System.Collections;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Specialized.Ontology;
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {

    public class RelationsProxy : BaseProxy<Relations>, IRelationsProxy {

        private RelationsProxy(Relations item, ProxyContext context) : base(item, context) { }

       public IEnumerator<IRelationProxy> GetEnumerator() {
			// Enumerates through CollectionProxyEnumerator instead of the raw list, so each
			// element is yielded as a relation proxy.
			return new CollectionProxyEnumerator<IRelationProxy>(this);
        }

		IEnumerator IEnumerable.GetEnumerator() {
			return new CollectionProxyEnumerator<IRelationProxy>(this);
        }

        public static RelationsProxy Create(Relations item, ProxyContext context) {
            return new RelationsProxy(item, context);
        }

        public IRelationProxy GetItem(int index) {
            // Accepts indexes from 0 to Count minus 1. For example, with 2 relations, index 2
            // throws ArgumentOutOfRangeException.
            if (index < 0 || index >= proxiedObject.Count)
                throw new System.ArgumentOutOfRangeException("index");
            // Wraps the stored relation directly and builds a new proxy on every call, so repeated
            // reads of one index give distinct objects.
            return RelationProxy.Create(proxiedObject[index], context);
        }
        
        public int Count
        {
            get { return proxiedObject.Count; }
        }

    }
}
