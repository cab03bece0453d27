/*
 * Presents a list of relation references to Python scripts as an indexable, countable collection
 * of relation proxies. Each item is resolved to the relation it references and wrapped on demand.
 * Enumeration is delegated to CollectionProxyEnumerator over this object.
 */
using System.Collections;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Specialized.Ontology;
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {

    public class RelationReferenceCollectionProxy : BaseProxy<RelationReferenceCollection>, IRelationReferenceCollectionProxy {

        private RelationReferenceCollectionProxy(RelationReferenceCollection item, ProxyContext context) : base(item, context) { }

		/// <summary>
		/// Returns the concrete type rather than the interface, unlike CreateEmpty, so callers of
		/// this method can reach members beyond IRelationReferenceCollectionProxy.
		/// </summary>
		public static RelationReferenceCollectionProxy Create(RelationReferenceCollection item, ProxyContext context) {
			return new RelationReferenceCollectionProxy(item, context);
		}

		/// <summary>
		/// Supplies an empty collection for cases where no reference list exists, so callers need
		/// not pass or test for null.
		/// </summary>
		public static IRelationReferenceCollectionProxy CreateEmpty(ProxyContext context) {
			return new EmptyRelationReferenceCollectionProxy(context);
		}

        public IEnumerator<IRelationProxy> GetEnumerator() {
			// Hands this collection to CollectionProxyEnumerator instead of enumerating the
			// underlying list, so items come out as relation proxies.
			return new CollectionProxyEnumerator<IRelationProxy>(this);
        }

		IEnumerator IEnumerable.GetEnumerator() {
			return new CollectionProxyEnumerator<IRelationProxy>(this);
        }

        public IRelationProxy GetItem(int index) {
            // Valid indexes run from 0 to Count minus 1. For example, with 3 references, index 3
            // or -1 throws instead of reaching the list.
            if (index < 0 || index >= proxiedObject.Count)
                throw new System.ArgumentOutOfRangeException("index");
            // Follows ReferencedRelation.Value to the target relation, so the script gets the
            // relation itself and not the reference entry. A new proxy is made on each call.
            return RelationProxy.Create(proxiedObject[index].ReferencedRelation.Value, context);
        }

        public int Count
        {
            get { return proxiedObject.Count; }
        }
    }
}
