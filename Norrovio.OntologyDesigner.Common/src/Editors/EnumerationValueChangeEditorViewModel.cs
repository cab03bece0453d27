using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;
using System.Windows.Input;

namespace Norrovio.OntologyDesigner.Common.Editors {
    /// <summary>
    /// ViewModel for enumeration value change editor.
    /// </summary>
    public class EnumerationValueChangeEditorViewModel: BaseChangeViewModel {
        /// <summary>
        /// Change containing the edited object.
        /// </summary>
        EnumerationValueChange change;

        #region Construction

        /// <summary>
        /// Constructor requiring <see cref="EnumerationValueChange"/> to use as the model.
        /// and a method for updating information about the parent item in the list of all loaded opened tree structure items.
        /// </summary>
        /// <param name="enumerationValueChange">Object to use as the model for this view model.</param>
        /// <param name="dispatcher">Object used to open edited items in the editor pane and update the tree view.</param>
        /// <exception cref="ArgumentException">When specified item is not an <see cref="EnumerationValueChange"/>.</exception>
        public EnumerationValueChangeEditorViewModel(Object enumerationValueChange, IEditorDispatcher dispatcher)
            : base(
                enumerationValueChange as EnumerationValueChange,
                (enumerationValueChange as EnumerationValueChange).ChangedEnumerationValue.Value,
                dispatcher
            ) {
            // Null, or any object that is not an EnumerationValueChange, is rejected with an
            // ArgumentException naming the parameter.
            if (!(enumerationValueChange is EnumerationValueChange)) {
                throw new ArgumentException("enumerationValueChange");
            }
            change = enumerationValueChange as EnumerationValueChange;

            // The command ignores its parameter. Executing it can throw when the value has no
            // parent enumeration.
            ReturnToEnumeration = new SimpleCommand(
                obj => { DoReturnToEnumeration(); }
            );
        }

        #endregion

        #region Commands

        /// <summary>
        /// Finds the enumeration this enumeration value change is attached to, and asks the
        /// editing service to open that enumeration for editing.
        /// </summary>
        void DoReturnToEnumeration() {
            // The parent is looked up at execution time, not at construction.
            Enumeration enumeration = GetEnumeration();
            if (enumeration != null) {
                editorDispatcher.OpenItem(enumeration);
            }
            else {
                // A detached value is treated as an error here, while EnumerationName returns null
                // for the same case.
                throw new InvalidOperationException("Internal error: edited enumeration value is not attached to any enumeration!");
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Retrieves the <see cref="Enumeration"/> instance containing the <see cref="EnumerationValue"/> instance
        /// this value change object indicates changes in.
        /// </summary>
        /// <returns></returns>
        Enumeration GetEnumeration() {
            // This is not cached. Each call asks the helper again, so EnumerationName and the
            // return command both see the parent as it is at the time of the call.
            return EnumerationValueHelper.GetParentEnumeration(change.ChangedEnumerationValue.Value);        
        }

        #endregion

        #region Model

        /// <summary>
        /// Returns the edited enumeration value's name.
        /// </summary>
        public String CodeName {
            get { return change.ChangedEnumerationValue.Value.CodeName.Value; }
        }

        /// <summary>
        /// Returns the edited enumeration value's enumeration's name.
        /// </summary>
        public String EnumerationName {
            // This does a fresh parent lookup on every binding read.
            get { 
                Enumeration enumeration = GetEnumeration();
                if (enumeration != null) {
                    return enumeration.CodeName.Value;
                }
                // This returns null for a value that is not attached to any enumeration, so the
                // binding shows nothing instead of throwing.
                return null;
            }
        }

        /// <summary>
        /// Returns the edited enumeration value's value.
        /// </summary>
        public int Value {
            // ChangedEnumerationValue.Value is the enumeration value. The next .Value is its
            // numeric property, and the last one is the int it holds.
            get { return change.ChangedEnumerationValue.Value.Value.Value; }
        }

        /// <summary>
        /// Returns globalization of this object.
        /// </summary>
        public Globalization Globalization {
            get { return change.Globalization; }
        }

        /// <summary>
        /// Returns object's <see cref="System.Windows.Input.ICommand"/> of returning to the enumeration.
        /// </summary>
        public ICommand ReturnToEnumeration { get; private set; }
        /// <summary>
        /// Returns GUID of the edited object.
        /// </summary>
        public String Guid {
            get { return change.ChangedEnumerationValue.Value.Guid.Value.ToString(); }
        }

        /// <summary>
        /// Returns the object being edited.
        /// </summary>
        public override BaseObject EditedObject {
            // This returns the change, not the changed value, so editor lookups match on the
            // change.
            get { return change; }
        }
        #endregion
    }
}
