using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Utils;

namespace Norrovio.OntologyDesigner.Common.Editors {
    /// <summary>
    /// Interaction logic for EnumerationEditor.xaml
    /// </summary>
    public partial class EnumerationEditor: BaseEditor {
        /// <summary>
        /// Return the editor's view model object.
        /// </summary>
        EnumerationEditorViewModel Model {
            // This is null until the DataContext is set to an EnumerationEditorViewModel.
            get { return this.DataContext as EnumerationEditorViewModel; }
        }

        #region Event handling

        /// <summary>
        /// OriginalSource is usually an element inside the item template, so the code walks up to
        /// the enclosing ListBoxItem. Double clicks on empty list space, or on items that are not
        /// value proxies, are ignored.
        /// </summary>
        private void HandleListboxDoubleClick(Object sender, MouseButtonEventArgs e) {
            // first retrieve the ListBoxItem the double click occurred on
            Object listBoxItem = UIElementHelper.GetParent((DependencyObject)e.OriginalSource, typeof(ListBoxItem));
            if (listBoxItem is ListBoxItem) {
                // retrieve the data context object of the ListBoxItem (proxy object representing the enumeration value)
                Object dataObject = (listBoxItem as ListBoxItem).DataContext;
                if (dataObject is EnumerationValueProxy) {
                    // The model object is opened, not the proxy.
                    Model.RequestOpenItem((dataObject as EnumerationValueProxy).ProxiedObject);
                }
            }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EnumerationEditor() {
            InitializeComponent();
        }

        #endregion

        #region Query

        /// <summary>
        /// See <see cref="BaseEditor"/>.
        /// </summary>
        /// <param name="item"><see cref="EditorDescriptor"/> instance.</param>
        /// <returns><code>true</code> if this editor can be used to edit the item otherwise <code>false</code>.</returns>
        public override bool IsEditing(Object item) {
            // This is a reference comparison with the edited object. It is false while no model is
            // set.
            return Model != null && Model.EditedObject == item;
        }

        #endregion
    }
}
