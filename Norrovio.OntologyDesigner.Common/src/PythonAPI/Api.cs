using System;
using System.Collections.Generic;

using Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.PythonAPI {
    /// <summary>
    /// Handlers return true when the ontology passes the consistency check; with several handlers
    /// attached, only the last handler's result is returned.
    /// </summary>
    public delegate bool VerifyOntologyDelegate();

    /// <summary>
    /// Closure with SystemDefinition and ProjectSystemDefinition class instances
    /// </summary>
    public class Api: IApi {
        public event VerifyOntologyDelegate VerifyOntology;

        /// <summary>
        /// Verification is delegated entirely to whoever subscribes; with no subscriber a script's
        /// Verify call throws instead of returning false.
        /// </summary>
        protected bool OnVerifyOntology() {
            if( VerifyOntology != null ) {
                return VerifyOntology();
            } else {
                throw new InvalidOperationException("Cannot perform ontology verification: event handler is not set!");
            }
        }

        private IDefinitionProxy definition;
        private IDefinitionProxy native;
        private IIde ideAccess;
        private IReadOnlyList<IDefinitionProxy> templates;
        private bool isFileSpecialEditableNativeFile;
        private bool isNewSystem;

        /// <summary>
        /// All four references are required and checked before any field is set, so a half-built
        /// Api is never observable; the two flags have no validation.
        /// </summary>
        public Api( IDefinitionProxy definition, IDefinitionProxy native, IReadOnlyList<IDefinitionProxy> templates, IIde ideAccess, bool isFileSpecialEditableNativeFile, bool isNewSystem ) {
            // The reported parameter name differs from the actual parameter name, so error
            // messages mention defProxy.
            ObjectHelper.CheckNotNull(definition, "defProxy");
            ObjectHelper.CheckNotNull(ideAccess, "ideAccess");
            ObjectHelper.CheckNotNull(native, "native");
            ObjectHelper.CheckNotNull(templates, "templates");

            this.definition = definition;
            this.ideAccess = ideAccess;
            this.native = native;
            this.isFileSpecialEditableNativeFile = isFileSpecialEditableNativeFile;
            this.isNewSystem = isNewSystem;
            this.templates = templates;
        }

        /// <summary>
        /// The system definition
        /// </summary>
        public IDefinitionProxy Definition {
            get {
                return definition;
            }
        }

        /// <summary>
        /// The native definition
        /// </summary>
        public IDefinitionProxy Native {
            get {
                return native;
            }
        }

        /// <summary>
        /// The access to the IDE
        /// </summary>
        public IIde Ide {
            get {
                return ideAccess;
            }
        }

        /// <summary>
        /// The special editable native file flag
        /// </summary>
        public bool IsFileSpecialEditableNativeFile {
            get {
                return isFileSpecialEditableNativeFile;
            }
        }

        /// <summary>
        /// The new system file flag
        /// </summary>
        public bool IsNewSystem {
            get {
                return isNewSystem;
            }
        }

        /// <summary>
        /// The number of templates
        /// </summary>
        public int TemplateCount {
            // Reads the list live, so the count reflects the list that was passed in, not a
            // snapshot.
            get {
                return templates.Count;
            }
        }

        /// <summary>
        /// Get template at index
        /// </summary>
        /// <param name="index">An index in [0 .. TemplateCount - 1] range</param>
        public IDefinitionProxy GetTemplate(int index) {
            // Bounds are checked explicitly so scripts get an IndexOutOfRangeException for a bad
            // index, even on an empty template list where TemplateCount is 0.
            if( index < 0 || index >= templates.Count ) {
                throw new IndexOutOfRangeException("index");
            }

            return templates[index];
        }

        /// <summary>
        /// Verify ontology against consistency
        /// </summary>
        public bool Verify() {
            return OnVerifyOntology();
        }
    }
}
