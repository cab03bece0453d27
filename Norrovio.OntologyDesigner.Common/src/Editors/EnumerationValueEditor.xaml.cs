using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors {
    /// <summary>
    /// Interaction logic for EnumerationValueEditor.xaml
    /// </summary>
    public partial class EnumerationValueEditor: BaseEditor {
        /// <summary>
        /// Return the editor's view model object.
        /// </summary>
        EnumerationValueEditorViewModel Model {
            // This is null until the DataContext is set to an EnumerationValueEditorViewModel.
            get { return this.DataContext as EnumerationValueEditorViewModel; }
        }

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EnumerationValueEditor() {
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
            // This is a reference comparison with the edited value. It is false while no model is
            // set.
            return Model != null && Model.EditedObject == item;
        }

        #endregion
    }
}
