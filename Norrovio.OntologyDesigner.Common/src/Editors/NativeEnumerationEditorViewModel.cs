/*
 * View model for a read-only editor that shows one native or template enumeration and lets the
 * user start a change for it. The constructor takes the edited object as a plain object, checks
 * that it is an Enumeration and snapshots its values into proxies. The display properties then
 * read straight from the enumeration on each get. The only action, CreateChangeCommand, passes the
 * enumeration to the editor dispatcher and opens whatever change item comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors {
    internal class NativeEnumerationEditorViewModel: BaseViewModel {
        private Enumeration nativeEnumeration;
        private IEnumerable<EnumerationValueProxy> values;
        
        /// <summary>
        /// Asks the dispatcher for a change item tied to this enumeration, then opens that item in
        /// its own editor.
        /// </summary>
        private void DoCreateChange() {
            var change = editorDispatcher.CreateChangeFor(nativeEnumeration);
            editorDispatcher.OpenItem(change);
        }

        
        public NativeEnumerationEditorViewModel(object nativeEnumeration, IEditorDispatcher dispatcher): base(dispatcher) {
            ObjectHelper.CheckNotNull(nativeEnumeration, "nativeEnumeration");
            // Callers pass an untyped object, so a non-null value of the wrong type is rejected
            // here rather than failing later in the getters.
            if(!(nativeEnumeration is Enumeration)) {
                throw new ArgumentException("nativeEnumeration");
            }
            this.nativeEnumeration = nativeEnumeration as Enumeration;
            // ToList fixes the proxy list at construction, so values added to or removed from the
            // enumeration afterwards do not appear in Values.
            values = this.nativeEnumeration.EnumerationValues.Select(v => new EnumerationValueProxy(v)).ToList();
            CreateChangeCommand = new SimpleCommand(obj => DoCreateChange());
        }
        
        
        public String CodeName {
            get { return nativeEnumeration.CodeName.Value; }
        }
        

        public String Namespace {
            get { return nativeEnumeration.Namespace.Value; }
        }


        public IEnumerable<EnumerationValueProxy> Values {
            get { return values; }
        }


        public Globalization Globalization {
            get { return nativeEnumeration.Globalization; }
        }


        public ICommand CreateChangeCommand {
            get;
            private set;
        }


        /// <summary>
        /// IsNative is tested first, so metadata that is both native and template gets the native
        /// text; when it is neither, the getter returns null.
        /// </summary>
        public String NativeText {
            get {
                DefinitionMetadata metadata = (nativeEnumeration.Metadata as DefinitionMetadata);
                if(metadata.IsNative) {
                    return "<p>This enumeration is native.</p>";
                }
                if(metadata.IsTemplate) {
                    return StringHelper.FillWith("<p>This enumeration belongs to template <b>{0}</b>.</p>", metadata.DefinitionName);
                }
                return null;
            }
        }
        

        public String Guid {
            get { return nativeEnumeration.Guid.Value.ToString(); }
        }


        /// <summary>
        /// Editors compare this object with the item they are asked about to decide whether they
        /// already show it.
        /// </summary>
        public override BaseObject EditedObject {
            get {
                return nativeEnumeration;
            }
        }
    }
}
