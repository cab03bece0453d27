/*
 * Code-behind for the property change editor, which asks the user to confirm before removing a
 * change and then runs the view model's DeleteChangeCommand.
 */
using System.Windows;
using System.Windows.Controls;

using Norrovio.OntologyDesigner.Base;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Wpf;
using Norrovio.Utils.Helpers;
namespace Norrovio.OntologyDesigner.Common.Editors
{
    /// <summary>
    /// Interaction logic for PropertyChangeEditor.xaml
    /// </summary>
    public partial class PropertyChangeEditor : BaseEditor
    {
        public PropertyChangeEditor()
        {
            InitializeComponent();
        }

        private void bDeleteChange_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to remove this change?",
                            "Ontology Designer",
                            MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Runs only on a Yes answer; the command gets a null parameter, and the model is
                // found by casting DataContext.
                Model.DeleteChangeCommand.Execute(null);
            }
        }

        private PropertyChangeEditorViewModel Model
        {
            get
            {
                // Returns null when DataContext is not a PropertyChangeEditorViewModel.
                return (this.DataContext as PropertyChangeEditorViewModel);
            }
        }
    }
}
