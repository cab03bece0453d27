using System;
using System.Collections.Generic;
using System.Linq;

using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using System.Collections;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    /// <summary>
    /// The content classes proxy
    /// </summary>
    public class ContentClassesProxy: BaseProxy<ContentClasses>, IContentClassesProxy {
        /// <summary>
        /// The constructor is private; instances come only from Create.
        /// </summary>
        private ContentClassesProxy( ContentClasses classes, ProxyContext context ): base(classes, context) {
        }

        /// <summary>
        /// The content classes proxy factory
        /// </summary>
        public static IContentClassesProxy Create( ContentClasses classes, ProxyContext context ) {
            return new ContentClassesProxy(classes, context);
        }

        /// <summary>
        /// The number of content classes in the collection
        /// </summary>
        public int Count {
            get {
                return proxiedObject.Count;
            }
        }

        /// <summary>
        /// Get the content class at the given index
        /// </summary>
        /// <param name="index">An index in [0 .. Count - 1]</param>
        /// <returns>The content class proxy</returns>
        public IContentClassProxy GetItem( int index ) {
            if( index < 0 || index >= proxiedObject.Count ) {
                throw new ArgumentOutOfRangeException("index");
            }

            // Each call builds a new proxy; compare results with == or Equals, not by identity.
            return ContentClassProxy.Create(proxiedObject[index], context);
        }

        /// <summary>
        /// Get the content class with given name or null, if class with given name
        /// does not exist
        /// </summary>
        /// <param name="name">The name of the content class</param>
        /// <returns>The content class proxy</returns>
        public IContentClassProxy GetItem( string name ) {
            // Names are compared exactly and case-sensitively; with duplicate names the first
            // match in collection order wins.
            var res = proxiedObject.Where(c => c.ClassName.Value == name).FirstOrDefault();
            if( res != null ) {
                return ContentClassProxy.Create(res, context);
            }

            return null;
        }

        /// <summary>
        /// Get the content class with given guid or null, if class with given guid
        /// does not exist
        /// </summary>
        /// <param name="guid">The guid of the content class</param>
        /// <returns>The content class proxy</returns>
        public IContentClassProxy GetItem( Guid guid ) {
            // If more than one class carries the same guid, the first in collection order is
            // returned.
            var res = proxiedObject.Where(c => c.Guid.Value == guid).FirstOrDefault();
            if( res != null ) {
                return ContentClassProxy.Create(res, context);
            }

            return null;
        }

        /// <summary>
        /// Enumerator support
        /// </summary>
        public IEnumerator<IContentClassProxy> GetEnumerator() {
            // Enumeration goes through Count and GetItem(int), so each yielded item is freshly
            // wrapped.
            return new CollectionProxyEnumerator<IContentClassProxy>(this);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return new CollectionProxyEnumerator<IContentClassProxy>(this);
        }
    }
}
