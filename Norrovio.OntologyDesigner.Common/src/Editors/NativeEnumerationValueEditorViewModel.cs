/*
 * View model for a read-only editor showing one native or template enumeration value. The
 * constructor accepts an untyped object, requires it to be an EnumerationValue, and sets up two
 * commands. ReturnToEnumeration opens the parent enumeration. CreateChangeCommand opens a change
 * item that the dispatcher creates. The parent is looked up again through EnumerationValueHelper
 * on every use rather than stored, so EnumerationName and the return command follow the value's
 * current attachment.
 */
using System;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors {
    public class NativeEnumerationValueEditorViewModel: BaseViewModel {
        private EnumerationValue nativeEnumerationValue;


        /// <summary>
        /// Throws rather than doing nothing when the value has no parent, so a detached value shows
        /// up as an error instead of a silent no-op.
        /// </summary>
        private void DoReturnToEnumeration() {
            Enumeration enumeration = GetEnumeration();
            if(enumeration != null) {
                editorDispatcher.OpenItem(enumeration);
            } else {
                throw new InvalidOperationException("Internal error: edited enumeration value is not attached to any enumeration!");
            }
        }


        private void DoCreateChange() {
            var change = editorDispatcher.CreateChangeFor(nativeEnumerationValue);
            editorDispatcher.OpenItem(change);
        }
        

        /// <summary>
        /// Every caller goes through this lookup, so the parent is never cached.
        /// </summary>
        private Enumeration GetEnumeration() {
            return EnumerationValueHelper.GetParentEnumeration(nativeEnumerationValue);
        }
        

        /// <summary>
        /// A null argument fails the not-null check; a non-null object of another type gets an
        /// ArgumentException.
        /// </summary>
        public NativeEnumerationValueEditorViewModel(object enumerationValue, IEditorDispatcher dispatcher) : base(dispatcher) {
            ObjectHelper.CheckNotNull(enumerationValue, "enumerationValue");
            if(!(enumerationValue is EnumerationValue)) {
                throw new ArgumentException("enumerationValue");
            }
            nativeEnumerationValue = enumerationValue as EnumerationValue;
            ReturnToEnumeration = new SimpleCommand(obj => DoReturnToEnumeration());
            CreateChangeCommand = new SimpleCommand(obj => DoCreateChange());
        }


        public String CodeName {
            get { return nativeEnumerationValue.CodeName.Value; }
        }


        /// <summary>
        /// Returns null for a detached value, so the view can show an empty name instead of
        /// failing.
        /// </summary>
        public String EnumerationName {
            get {
                Enumeration enumeration = GetEnumeration();
                return enumeration != null ? enumeration.CodeName.Value : null;
            }
        }


        public ICommand ReturnToEnumeration {
            get;
            private set;
        }


        /// <summary>
        /// Unwraps the stored integer from the value's Value wrapper.
        /// </summary>
        public int Value {
            get { return nativeEnumerationValue.Value.Value; }
        }


        public Globalization Globalization {
            get { return nativeEnumerationValue.Globalization; }
        }


        public ICommand CreateChangeCommand {
            get;
            private set;
        }


        /// <summary>
        /// Native status wins over template status; null means neither, so no note is shown.
        /// </summary>
        public String NativeText {
            get {
                DefinitionMetadata metadata = (nativeEnumerationValue.Metadata as DefinitionMetadata);
                if(metadata.IsNative) {
                    return "<p>This enumeration value is native.</p>";
                }
                if(metadata.IsTemplate) {
                    return StringHelper.FillWith("<p>This enumeration value belongs to template <b>{0}</b>.</p>", metadata.DefinitionName);
                }
                return null;
            }
        }


        public String Guid {
            get { return nativeEnumerationValue.Guid.Value.ToString(); }
        }


        /// <summary>
        /// Returned as the BaseObject that editors compare by reference in IsEditing.
        /// </summary>
        public override BaseObject EditedObject {
            get {
                return nativeEnumerationValue;
            }
        }
    }
}
