using System;
using System.Collections;
using System.Collections.Generic;

using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    /// <summary>
    /// An empty content class reference collection proxy
    /// Some classes may not have a reference collection, therefore we need
    /// this class
    /// </summary>
    public class EmptyContentClassReferenceCollectionProxy: IContentClassReferenceCollectionProxy {
        /// <summary>
        /// Kept only to supply an empty enumerator; the context argument is ignored.
        /// </summary>
        private IEnumerable<IContentClassProxy> dummy;

        /// <summary>
        /// Used where a class has no reference collection, so scripts can iterate or call Count
        /// without a null check.
        /// </summary>
        public EmptyContentClassReferenceCollectionProxy(ProxyContext context) {
            dummy = new List<IContentClassProxy>();
        }

        /// <summary>
        /// Get item by index
        /// </summary>
        public IContentClassProxy GetItem(int i) {
            // Every index is out of range because the collection is always empty.
            throw new ArgumentOutOfRangeException("i");
        }

        /// <summary>
        /// The number of elements in the collection: 0
        /// </summary>
        public int Count {
            get {
                return 0;
            }
        }

        /// <summary>
        /// Enumerator
        /// </summary>
        public IEnumerator<IContentClassProxy> GetEnumerator() {
            return dummy.GetEnumerator( );
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return dummy.GetEnumerator();
        }
    }

    /// <summary>
    /// Content class reference collection proxy
    /// </summary>
    public class ContentClassReferenceCollectionProxy: BaseProxy<ContentClassReferenceCollection>,
        IContentClassReferenceCollectionProxy {

        private ContentClassReferenceCollectionProxy( ContentClassReferenceCollection item, ProxyContext context ):
            base(item, context) { }

        /// <summary>
        /// Enumerator support
        /// </summary>
        public IEnumerator<IContentClassProxy> GetEnumerator() {
            return new CollectionProxyEnumerator<IContentClassProxy>(this);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return new CollectionProxyEnumerator<IContentClassProxy>(this);
        }

        /// <summary>
        /// Content class reference collection proxy factory
        /// </summary>
        public static IContentClassReferenceCollectionProxy Create( ContentClassReferenceCollection item, ProxyContext context ) {
            return new ContentClassReferenceCollectionProxy(item, context);
        }

        /// <summary>
        /// Content class reference collection proxy factory (with empty collection)
        /// </summary>
        public static IContentClassReferenceCollectionProxy CreateEmpty(ProxyContext context) {
            return new EmptyContentClassReferenceCollectionProxy(context);
        }
        
        /// <summary>
        /// Get item by index
        /// </summary>
        public IContentClassProxy GetItem( int index ) {
            // Bounds are checked here so a bad index raises ArgumentOutOfRangeException with a
            // consistent parameter name.
            if( index < 0 || index >= proxiedObject.Count ) {
                throw new ArgumentOutOfRangeException("index");
            }

            // Each entry is a reference, so the proxy unwraps it to the referenced class; a null
            // reference target fails inside ContentClassProxy.Create.
            return ContentClassProxy.Create(proxiedObject[index].ReferencedClass.Value, context);
        }

        /// <summary>
        /// The number of elements
        /// </summary>
        public int Count {
            get {
                return proxiedObject.Count;
            }
        }
    }
}
