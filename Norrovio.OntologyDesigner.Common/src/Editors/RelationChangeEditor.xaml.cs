/*
 * Code-behind for the relation change editor, which takes its view model from DataContext. Its
 * delete button removes the change only after the user confirms.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    /// <summary>
    /// Interaction logic for RelationChangeEditor.xaml
    /// </summary>
    public partial class RelationChangeEditor : BaseEditor
    {
        private RelationChangeEditorViewModel Model
        {
            get
            {
                // Returns null when DataContext holds some other type.
                return this.DataContext as RelationChangeEditorViewModel;
            }
        }
        public RelationChangeEditor()
        {
            InitializeComponent();
        }

        private void bDeleteChange_Click(object sender, RoutedEventArgs e)
        {
            // The command runs only on Yes; No leaves the change in place.
            if (MessageBox.Show("Are you sure you want to remove this change?", "Ontology Designer", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Model.DeleteChangeCommand.Execute(null);
            }
        }
    }
}
