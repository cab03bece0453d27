/*
 * Serves as a relation collection that has no items, so callers that expect
 * IRelationReferenceCollectionProxy get something usable instead of null. It is handed out by
 * RelationReferenceCollectionProxy.CreateEmpty.
 */
using System.Collections;
using System.Collections.Generic;
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {


    public class EmptyRelationReferenceCollectionProxy : IRelationReferenceCollectionProxy {

        /// <summary>
        /// Holds an empty list whose only use is to supply an enumerator that yields nothing.
        /// </summary>
        private IEnumerable<IRelationProxy> dummy;

        /// <summary>
        /// The context parameter is accepted to match the other proxy constructors but is not
        /// stored.
        /// </summary>
        public EmptyRelationReferenceCollectionProxy(ProxyContext context) {
            dummy = new List<IRelationProxy>();
        }
        public IRelationProxy GetItem(int i) {
			// With Count fixed at 0, every index is out of range, so every call throws.
			throw new System.ArgumentOutOfRangeException("i");
        }

        public int Count
        {
            get { return 0; }
        }

        public IEnumerator<IRelationProxy> GetEnumerator() {
            return dummy.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return dummy.GetEnumerator();
        }
    }
}
