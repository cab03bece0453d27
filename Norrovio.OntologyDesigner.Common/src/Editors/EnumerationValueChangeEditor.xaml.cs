using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors {
    /// <summary>
    /// Interaction logic for EnumerationValueChangeEditor.xaml
    /// </summary>
    public partial class EnumerationValueChangeEditor: BaseEditor {
        /// <summary>
        /// Return the editor's view model object.
        /// </summary>
        EnumerationValueChangeEditorViewModel Model {
            // This is null until the DataContext is set to an
            // EnumerationValueChangeEditorViewModel.
            get { return this.DataContext as EnumerationValueChangeEditorViewModel; }
        }

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EnumerationValueChangeEditor() {
            InitializeComponent();
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Handle delete change button click event.
        /// </summary>
        /// <param name="sender">Button that was clicked.</param>
        private void bDeleteChange_Click(Object sender, RoutedEventArgs e) {
            // Only a Yes answer runs the delete. No, or closing the box, leaves the change in
            // place.
            if (MessageBox.Show("Are you sure you want to remove this change?", "Ontology Designer", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
                // The command is executed with a null parameter.
                Model.DeleteChangeCommand.Execute(null);
            }
        }

        #endregion
    }
}
