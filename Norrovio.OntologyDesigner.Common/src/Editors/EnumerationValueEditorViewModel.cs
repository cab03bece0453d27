using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors {
    /// <summary>
    /// ViewModel for enumeration value editor.
    /// </summary>
    public class EnumerationValueEditorViewModel: BaseViewModel {
        /// <summary>
        /// Enumeration value being edited.
        /// </summary>
        EnumerationValue enumerationValue;

        #region Construction

        /// <summary>
        /// Constructor requiring <see cref="EnumerationValue"/> to use as the model.
        /// </summary>
        /// <param name="newEnumerationValue">Object to use as the model for this view model.</param>
        /// <param name="dispatcher">Object for handling requests to open items in the editor pane.</param>
        /// <exception cref="ArgumentException">When specified item is not an <see cref="EnumerationValue"/>.</exception>
        public EnumerationValueEditorViewModel(Object newEnumerationValue, IEditorDispatcher dispatcher)
            : base(dispatcher) {
            // Null is rejected by CheckNotNull before the type test. Any other type gets an
            // ArgumentException.
            ObjectHelper.CheckNotNull(newEnumerationValue, "newEnumerationValue");
            if (!(newEnumerationValue is EnumerationValue)) {
                throw new ArgumentException("newEnumeration");
            }
            enumerationValue = newEnumerationValue as EnumerationValue;

            // The command ignores its parameter. Executing it throws when the value is detached.
            ReturnToEnumeration = new SimpleCommand(
                o => { DoReturnToEnumeration(); }
            );
        }

        #endregion

        #region Commands

        /// <summary>
        /// Finds the enumeration this enumeration value is attached to, and asks the
        /// editing service to open that enumeration for editing.
        /// </summary>
        void DoReturnToEnumeration() {
            Enumeration enumeration = GetEnumeration();
            if (enumeration != null) {
                editorDispatcher.OpenItem(enumeration);
            }
            else {
                // A value with no parent enumeration is an error here, while EnumerationName
                // returns null for the same case.
                throw new InvalidOperationException("Internal error: edited enumeration value is not attached to any enumeration!");
            }
        }

        /// <summary>
        /// Retrieves the <see cref="Enumeration"/> instance containing this <see cref="EnumerationValue"/> instance.
        /// </summary>
        /// <returns></returns>
        Enumeration GetEnumeration() {
            // The value must sit in a typed EnumerationValue collection whose Parent is an
            // Enumeration. Any other shape, including a detached value, yields null.
            if (enumerationValue != null
                && enumerationValue.ParentCollection != null
                && enumerationValue.ParentCollection is BaseTypedItemCollection<EnumerationValue>
                && enumerationValue.ParentCollection.Parent != null
                && enumerationValue.ParentCollection.Parent is Enumeration
            ) {
              return enumerationValue.ParentCollection.Parent as Enumeration;
            }
            else {
                return null;
            }
        }

        #endregion

        #region Model

        /// <summary>
        /// Returns true if the object can be edited (is not readonly).
        /// </summary>
        public Boolean CanEdit {
            // This requires Metadata to be a DefinitionMetadata. The as-cast yields null for any
            // other type.
            get { return !(enumerationValue.Metadata as DefinitionMetadata).IsReadOnly; }
        }

        /// <summary>
        /// Gets or sets the name of the enumeration value being edited.
        /// </summary>
        public String CodeName {
            get { return enumerationValue.CodeName.Value; }
            set {
                enumerationValue.CodeName.Value = value;
                OnPropertyChanged("CodeName");
                // The tree is notified only for renames. Changing Value below does not notify it.
                editorDispatcher.NotifyTreeStructureItemChanged(enumerationValue);
            }
        }

        /// <summary>
        /// Gets or sets the numeric value represented by the enumeration value being edited.
        /// </summary>
        public int Value {
            // The first Value is the property wrapper, and its Value is the stored int.
            get { return enumerationValue.Value.Value; }
            set {
                enumerationValue.Value.Value = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Returns globalization of this object.
        /// </summary>
        public Globalization Globalization {
            get { return enumerationValue.Globalization; }
        }

        /// <summary>
        /// Returns the edited enumeration value's enumeration's name.
        /// </summary>
        public String EnumerationName {
            get {
                Enumeration enumeration = GetEnumeration();
                if (enumeration != null) {
                    return enumeration.CodeName.Value;
                }
                // This returns null for a detached value, so the binding shows nothing.
                return null;
            }
        }

        /// <summary>
        /// Returns object's <see cref="System.Windows.Input.ICommand"/> of returning to the enumeration.
        /// </summary>
        public ICommand ReturnToEnumeration { get; private set; }

        /// <summary>
        /// Returns GUID of the edited object.
        /// </summary>
        public String Guid {
            get { return enumerationValue.Guid.Value.ToString(); }
        }

        /// <summary>
        /// Returns the object being edited.
        /// </summary>
        public override BaseObject EditedObject {
            get { return enumerationValue; }
        }
        #endregion
    }
}
