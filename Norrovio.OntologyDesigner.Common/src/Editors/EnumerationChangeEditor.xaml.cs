using System.Windows;
using System.Windows.Controls;

using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Utils;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Common.Controls.Containers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public partial class EnumerationChangeEditor : BaseEditor
    {
        private EnumerationChangeEditorViewModel Model
        {
            get { return DataContext as EnumerationChangeEditorViewModel; }
        }

        public EnumerationChangeEditor()
        {
            InitializeComponent();
        }                

        private void bDeleteChange_Click(object sender, RoutedEventArgs e)
        {
            // The change is removed only after the user answers Yes. An
            // EnumerationChangeEditorViewModel must be the DataContext.
            if (MessageBox.Show("Are you sure you want to remove this change?", "Ontology Designer", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Model.DeleteChangeCommand.Execute(null);
            }           
        }

        private void ValueListMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The click source may be an element nested inside the item, so the code walks up to
            // the enclosing ListBoxItem. Clicks outside an item are ignored.
            object parent = UIElementHelper.GetParent(e.OriginalSource as DependencyObject, typeof(ListBoxItem));

            if (parent is ListBoxItem) 
            { 
                object dataContext = (parent as ListBoxItem).DataContext;

                // Entries that are not enumeration values are ignored.
                if (dataContext is EnumerationValueProxy)
                {
                    // Opens the underlying enumeration value, not the proxy.
                    Model.RequestOpenItem((dataContext as EnumerationValueProxy).ProxiedObject); 
                }
            }
        }

    }

    /// <summary>
    /// ViewModel for enumeration change editor.
    /// </summary>
    public class EnumerationChangeEditorViewModel: BaseChangeViewModel {
        /// <summary>
        /// Change containing the enumeration being edited.
        /// </summary>
        EnumerationChange change;
        /// <summary>
        /// Native enumeration in the change.
        /// </summary>
        Enumeration nativeEnumeration;
        /// <summary>
        /// Proxy objects representing enumeration values.
        /// </summary>
        IEnumerable<EnumerationValueProxy> values;

        #region Construction

        /// <summary>
        /// Constructor requiring <see cref="EnumerationChange"/> to use as the model
        /// and a method for updating information about the parent item in the list of all loaded opened tree structure items.
        /// </summary>
        /// <param name="item">Object to use as the model for this view model.</param>
        /// <param name="dispatcher">Object used to open edited items in the editor pane and update the tree view.</param>
        /// <exception cref="ArgumentException">When specified item is not an <see cref="EnumerationChange"/>.</exception>
        public EnumerationChangeEditorViewModel(Object item, IEditorDispatcher dispatcher): base(item as EnumerationChange, (item as EnumerationChange).ChangedEnumeration.Value, dispatcher) {
            // Null, or any object that is not an EnumerationChange, is rejected with an
            // ArgumentException naming the parameter.
            if (!(item is EnumerationChange)) {
                throw new ArgumentException("item");
            }
            change = item as EnumerationChange;
            // The enumeration is captured once, so CodeName, Namespace and Values keep showing
            // this instance for the life of the view model.
            nativeEnumeration = change.ChangedEnumeration.Value;
            // ToList builds the proxies once, so every read of Values returns the same proxy
            // instances. Values added to or removed from the enumeration later do not appear here.
            values = nativeEnumeration.EnumerationValues.Select(v => new EnumerationValueProxy(v)).ToList();
        }

        #endregion

        #region Model

        /// <summary>
        /// Returns code name of the enumeration being edited.
        /// </summary>
        public String CodeName {
            get { return nativeEnumeration.CodeName.Value; }
        }

        /// <summary>
        /// Returns namespace the enumeration is in.
        /// </summary>
        public String Namespace {
            get { return nativeEnumeration.Namespace.Value; }
        }

        /// <summary>
        /// Returns the enumeration values this enumeration has.
        /// </summary>
        public IEnumerable<EnumerationValueProxy> Values {
            get { return values; }
        }

        /// <summary>
        /// Returns globalization of this object.
        /// </summary>
        public Globalization Globalization {
            get { return change.Globalization; }
        }

        /// <summary>
        /// Returns GUID of the edited object.
        /// </summary>
        public String Guid {
            // This reads through the change on every call instead of using the captured
            // nativeEnumeration.
            get { return change.ChangedEnumeration.Value.Guid.Value.ToString(); }
        }

        /// <summary>
        /// Returns the object being edited.
        /// </summary>
        public override BaseObject EditedObject {
            // This returns the change, not the enumeration, so editor lookups by edited object
            // match on the change.
            get { return change; }
        }
        #endregion
    }
}
