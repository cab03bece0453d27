using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Serialization;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors {
    /// <summary>
    /// ViewModel for enumeration editor.
    /// </summary>
    public class EnumerationEditorViewModel: BaseViewModel {
        /// <summary>
        /// Enumeration being edited.
        /// </summary>
        Enumeration enumeration;
        /// <summary>
        /// Proxy to the enumeration values.
        /// </summary>
        EnumerationValuesProxy values;
        /// <summary>
        /// Currently selected value (if any).
        /// </summary>
        EnumerationValueProxy selectedValue;
        /// <summary>
        /// List of all <see cref="Namespace"/> property values used in the ontology.
        /// </summary>
        List<String> namespaces;

        #region Commands

        /// <summary>
        /// Create a new empty value and open the editor for it.
        /// </summary>
        void DoAddItem() {
            // create a new value and open its editor
            EnumerationValueProxy newValue = new EnumerationValueProxy();
            // The value is added to the enumeration's list before its editor opens and before the
            // tree is notified with the enumeration as its parent.
            values.Add(newValue);
            editorDispatcher.OpenItem(newValue.ProxiedObject);
            editorDispatcher.NotifyTreeStructureItemAdded(enumeration, newValue.ProxiedObject);
        }

        /// <summary>
        /// Remove the currently selected enumeration value.
        /// </summary>
        void DoRemoveItem() {
            // make sure there is a selected value
            if (selectedValue == null) {
                // Removing requires a selection. Without one, the command throws instead of doing
                // nothing.
                throw new InvalidOperationException("Internal error: DoRemoveItem called without selected item!");
            }
            // confirm deletion
            if (editorDispatcher.Show(StringHelper.FillWith("Are you sure you want to delete value: {0}?", SelectedValue.CodeName)
                    , "OntologyDesigner", MessageBoxButton.YesNo, MessageBoxImage.Question
                ) == MessageBoxResult.Yes) {
                // remove the value and notify tree view
                EnumerationValue removedValue = selectedValue.ProxiedObject;
                values.Remove(selectedValue);
                // The tree is notified with the model object captured before removal, not with the
                // proxy.
                editorDispatcher.NotifyTreeStructureItemRemoved(removedValue);
            }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Constructor requiring <see cref="Enumeration"/> to use as the model.
        /// </summary>
        /// <param name="newEnumeration">Object to use as the model for this view model.</param>
        /// <param name="dispatcher">Object used to open edited items in the editor pane and update the tree view.</param>
        /// <exception cref="ArgumentException">When specified item is not an <see cref="Enumeration"/>.</exception>
        public EnumerationEditorViewModel(Object newEnumeration, IEditorDispatcher dispatcher)
            : base(dispatcher) {
            // Null is rejected by CheckNotNull before the type test. Any other type gets an
            // ArgumentException.
            ObjectHelper.CheckNotNull(newEnumeration, "newEnumeration");
            if (!(newEnumeration is Enumeration)) {
                throw new ArgumentException("newEnumeration");
            }
            enumeration = newEnumeration as Enumeration;
            // The proxy wraps the enumeration's live EnumerationValues collection. The namespace
            // list below is computed once: null classes and blank or whitespace-only namespaces
            // are skipped, duplicates are collapsed, and the result is sorted. For example, "b",
            // "a", "b" and " " give "a", "b".
            values = new EnumerationValuesProxy(enumeration.EnumerationValues);

            // retrieve all namespaces to display
            namespaces = editorDispatcher.GetContentClasses()
                .Where(cc => cc != null && !String.IsNullOrWhiteSpace(cc.Namespace.Value))
                .Select(cc => cc.Namespace.Value)
                .Distinct()
                .OrderBy(n => n)
                .ToList();
            
            // define commands
            AddValueCommand = new SimpleCommand(
                obj => { DoAddItem(); }
            );
            RemoveValueCommand = new SimpleCommand(
                obj => { DoRemoveItem(); }
            );
        }

        #endregion

        #region Actions and Notifications

        /// <summary>
        /// See <see cref="BaseViewModel.NotifyRemovedItem"/>.
        /// </summary>
        /// <param name="obj"><see cref="BaseObject"/> that has been removed.</param>
        public override void NotifyRemovedItem(BaseObject obj) {
            // if the removed item is a value proxied in the values list, 
            // remove it from the list and notify controls to update
            if (values.Where(ev => ev.ProxiedObject == obj).SingleOrDefault() != null) {
                // The proxy is rebuilt from the enumeration's collection, and Values is raised so
                // the ListBox rebinds to the new instance. The test above uses SingleOrDefault, so
                // two proxies wrapping the same object throw InvalidOperationException.
                values = new EnumerationValuesProxy(enumeration.EnumerationValues);
                OnPropertyChanged("Values");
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
            get { return !(enumeration.Metadata as DefinitionMetadata).IsReadOnly; }
        }

        /// <summary>
        /// Gets or sets the name of the enumeration being edited.
        /// </summary>
        public String CodeName {
            get { return enumeration.CodeName.Value; }
            set {
                enumeration.CodeName.Value = value;
                OnPropertyChanged("CodeName");
                // The tree is notified only for renames. Namespace edits below do not notify it.
                editorDispatcher.NotifyTreeStructureItemChanged(enumeration);
            }
        }

        /// <summary>
        /// Gets or sets namespace the enumeration resides in.
        /// </summary>
        public String Namespace {
            get { return enumeration.Namespace.Value; }
            set {
                // A namespace typed here is not added to Namespaces, which keeps the list built at
                // construction.
                enumeration.Namespace.Value = value;
                OnPropertyChanged("Namespace");
            }
        }

        /// <summary>
        /// Returns all values of the Namespace property in the ontology.
        /// </summary>
        public IEnumerable<String> Namespaces {
            get { return namespaces; }
        }

        /// <summary>
        /// Returns globalization of this object.
        /// </summary>
        public Globalization Globalization {
            get { return enumeration.Globalization; }
        }

        /// <summary>
        /// Returns a view onto the enumeration's enumeration values.
        /// </summary>
        public EnumerationValuesProxy Values {
            get { return values; }
        }

        /// <summary>
        /// Gets or sets the currently selected proxy object to display in the view.
        /// </summary>
        public EnumerationValueProxy SelectedValue {
            get { return selectedValue; }
            set {
                // PropertyChanged is raised on every set, even when the value is unchanged.
                selectedValue = value;
                OnPropertyChanged("SelectedValue");
            }
        }

        /// <summary>
        /// Returns the command to add an item to the values list.
        /// </summary>
        public ICommand AddValueCommand { get; private set; }
        /// <summary>
        /// Returns the command to remove an item from the values list.
        /// </summary>
        public ICommand RemoveValueCommand { get; private set; }

        /// <summary>
        /// Returns GUID of the edited object.
        /// </summary>
        public String Guid {
            get { return enumeration.Guid.Value.ToString(); }
        }

        /// <summary>
        /// Returns the object being edited.
        /// </summary>
        public override BaseObject EditedObject {
            // This is the Enumeration itself, which the editor's IsEditing compares against.
            get { return enumeration; }
        }
        #endregion
    }
}
