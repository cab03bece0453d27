/*
 * Code-behind for the read-only enumeration view. A double-click in the value list walks up from
 * the clicked element to its ListBoxItem and asks the view model to open the enumeration value
 * bound to that item.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    /// <summary>
    /// Interaction logic for NativeEnumerationEditor.xaml
    /// </summary>
    public partial class NativeEnumerationEditor : BaseEditor
    {
        private NativeEnumerationEditorViewModel Model
        {
            get { return DataContext as NativeEnumerationEditorViewModel; }
        }

        private void ValueListMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The original source can be an element nested inside the item, so the search goes up
            // the tree until it finds a ListBoxItem.
            object listBoxItem = UIElementHelper.GetParent(e.OriginalSource as System.Windows.DependencyObject,
                 typeof(ListBoxItem));
            if (listBoxItem is ListBoxItem)
            {
                object proxy = (listBoxItem as ListBoxItem).DataContext;
                // Clicks outside a ListBoxItem, or on items whose DataContext is not an
                // EnumerationValueProxy, do nothing.
                if (proxy is EnumerationValueProxy)
                {
                    Model.RequestOpenItem((proxy as EnumerationValueProxy).ProxiedObject);
                }
            }
        }

        public NativeEnumerationEditor()
        {
            InitializeComponent();
        }
    }
}
