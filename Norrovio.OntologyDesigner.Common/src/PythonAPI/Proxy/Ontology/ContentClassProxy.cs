/*
 * Exposes a content class to the scripting API, wrapping its fields and child collections in
 * further proxies built from the same ProxyContext. Create picks the concrete proxy from the
 * read-only flag of the class metadata. Every property that yields a class goes back through
 * Create, so read-only classes come out as NativeClassProxy and the rest as CustomClassProxy.
 * String getters turn a null value into an empty string.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System.Linq;
using Norrovio.Utils.Helpers;
using System;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    /// <summary>
    /// The base content class proxy provides common methods
    /// </summary>
    public abstract class ContentClassProxy: BaseProxy<ContentClass> {
        protected ContentClassProxy( ContentClass @class, ProxyContext context ): base(@class, context) { }

        /// <summary>
        /// Content class proxy factory
        /// </summary>
        public static IContentClassProxy Create( ContentClass @class, ProxyContext context ) {
            // Both subclass factories test this same flag and throw ArgumentException on the other
            // case, so this branch must keep to it.
            if( (@class.Metadata as DefinitionMetadata).IsReadOnly ) {
                return NativeClassProxy.Create(@class, context);
            } else {
                return CustomClassProxy.Create(@class, context);
            }
        }

        /// <summary>
        /// The name of the content class
        /// </summary>
        public string ClassName {
            get {
                return proxiedObject.ClassName.Value ?? "";
            }
        }

        /// <summary>
        /// The namespace of the content class
        /// </summary>
        public string Namespace {
            get {
                return proxiedObject.Namespace.Value ?? "";
            }
        }

        /// <summary>
        /// The guid of the content class
        /// </summary>
        public Guid Guid {
            get {
                return proxiedObject.Guid.Value;
            }
        }

        /// <summary>
        /// The class "replaced" by this class
        /// </summary>
        public IContentClassProxy ReplaceClass {
            get {
                // Gives null when the class replaces no other class.
                if( proxiedObject.ReplaceClass.Value != null ) {
                    return Create(proxiedObject.ReplaceClass.Value, context);
                }

                return null;
            }
        }

        /// <summary>
        /// The name of the table attached to the class
        /// </summary>
        public string TableName {
            get {
                return proxiedObject.TableName.Value ?? "";
            }
        }

        /// <summary>
        /// The class type of the content class
        /// </summary>
        public string ClassType {
            get {
                return proxiedObject.ClassType.Value.ToString() ?? "";
            }
        }

        /// <summary>
        /// Base class
        /// </summary>
        public IContentClassProxy BaseClass {
            get {
                // An explicit base wins; otherwise the class falls back to the class with the
                // fixed guid below, searched in the templates and the native definition.
                if( proxiedObject.InheritGuid.Value != null ) {
                    return Create(proxiedObject.InheritGuid.Value, context);
                }

                const string contentBaseGuid = "b33221a7-1628-4016-b77b-eadf85d02bc3";
                // Union drops a definition listed twice; Single throws InvalidOperationException
                // unless exactly one class across these definitions has that guid. The guid is
                // compared as lowercase text.
                ContentClass baseClass = (from def in context.Templates.Union(new Definition[] { context.Native })
                                    from clazz in def.ContentClasses
                                    where clazz.Guid.Value.ToString().ToLower() == contentBaseGuid
                                    select clazz).Single();
                // The fallback class has no base of its own, so it gets null here instead of
                // itself; the test is by reference.
                if( proxiedObject != baseClass ) {
                    return Create(baseClass, context);
                }

                return null;
            }
        }

        /// <summary>
        /// Each read builds a new proxy, so compare results with == or Equals, which go by the
        /// wrapped object, not by instance.
        /// </summary>
        public ISettingsProxy Settings {
            get {
                return SettingsProxy.Create(proxiedObject.Settings, context);
            }
        }

        public ISettingsProxy RuntimeSettings {
            get {
                return SettingsProxy.Create(proxiedObject.RuntimeSettings, context);
            }
        }

        public IPropertiesProxy Properties {
            get {
                return PropertiesProxy.Create(proxiedObject.Properties, context);
            }
        }

        public IContentClassReferenceCollectionProxy Interfaces {
            get {
                return ContentClassReferenceCollectionProxy.Create(proxiedObject.Interfaces, context);
            }
        }
    }
}
