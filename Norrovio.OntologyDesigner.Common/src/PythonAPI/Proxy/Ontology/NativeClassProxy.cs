/*
 * Proxies read-only content classes. Globalization is read from the first ContentClassChange in
 * context.Definition whose ChangedClass is this class, and from the class itself when there is no
 * such change.
 */
using System;

using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using System.Linq;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    /// <summary>
    /// The native class proxy
    /// </summary>
    public class NativeClassProxy: ContentClassProxy, IContentClassProxy {
        /// <summary>
        /// Looked up once in the constructor, so a change added to the definition afterwards is not
        /// seen by this instance.
        /// </summary>
        private ContentClassChange change;

        private NativeClassProxy( ContentClass @class, ProxyContext context ): base(@class, context) {
            if( !(@class.Metadata as DefinitionMetadata).IsReadOnly ) {
                throw new ArgumentException("class");
            }

            // Matches by reference to the wrapped class; FirstOrDefault takes the first of several
            // matching changes and gives null when none match.
            change = context.Definition.ContentClassChanges.Where(
                c => c.ChangedClass.Value == proxiedObject
            ).FirstOrDefault();
        }

        /// <summary>
        /// Native content class proxy factory
        /// </summary>
        public static NativeClassProxy Create( ContentClass @class, ProxyContext context ) {
            if( !(@class.Metadata as DefinitionMetadata).IsReadOnly ) {
                throw new ArgumentException("class");
            }

            return new NativeClassProxy(@class, context);
        }

        /// <summary>
        /// The globalization
        /// </summary>
        public IGlobalizationProxy Globalization {
            get {
                return GetGlobalization();
            }
        }

        private IGlobalizationProxy GetGlobalization() {
            if( change != null ) {
                return GlobalizationProxy.Create(change.Globalization, context);
            } else {
                return GlobalizationProxy.Create(proxiedObject.Globalization, context);
            }
        }
    }
}
