/*
 * Proxies content classes whose metadata is not read-only and adds Globalization, read from the
 * class itself.
 */
using System;

using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    /// <summary>
    /// The custom class proxy
    /// </summary>
    public class CustomClassProxy: ContentClassProxy, IContentClassProxy {
        private CustomClassProxy( ContentClass @class, ProxyContext context ): base(@class, context) {
            // Checked here as well as in Create so no instance can wrap a read-only class;
            // ContentClassProxy.Create sends those to NativeClassProxy.
            if( (@class.Metadata as DefinitionMetadata).IsReadOnly ) {
                throw new ArgumentException("class");
            }
        }

        /// <summary>
        /// The content class proxy factory
        /// </summary>
        public static CustomClassProxy Create( ContentClass @class, ProxyContext context ) {
            if( (@class.Metadata as DefinitionMetadata).IsReadOnly ) {
                throw new ArgumentException("class");
            }

            return new CustomClassProxy(@class, context);
        }

        /// <summary>
        /// The globalization
        /// </summary>
        public IGlobalizationProxy Globalization {
            get {
                // Unlike NativeClassProxy, no ContentClassChange is looked up; the class's own
                // globalization is always used.
                return GlobalizationProxy.Create(proxiedObject.Globalization, context);
            }
        }
    }
}
