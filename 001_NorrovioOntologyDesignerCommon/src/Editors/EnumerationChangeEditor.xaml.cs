using System.Windows;
using System.Windows.Controls;

using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Utils;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Common.Controls.Containers;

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
}
