/*
 * Code-behind for the read-only content class view. A double-click in the property list is traced
 * up to the enclosing list item, and the property behind that item is handed to the view model to
 * open.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Utils;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    /// <summary>
    /// Interaction logic for NativeContentClassEditor.xaml
    /// </summary>
    public partial class NativeContentClassEditor : BaseEditor
    {
        private NativeContentClassEditorViewModel Model
        {
            get { return DataContext as NativeContentClassEditorViewModel; }
        }

        public NativeContentClassEditor()
        {
            InitializeComponent();
        }

        private void PropertyListMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The click's original source may be a nested element such as text, so the handler
            // walks up the tree to the ListBoxItem that holds it.
            object listBoxItem = UIElementHelper.GetParent(e.OriginalSource as System.Windows.DependencyObject,
                 typeof(ListBoxItem));
            if (listBoxItem is ListBoxItem)
            {
                object proxy = (listBoxItem as ListBoxItem).DataContext;
                // Only ROPropertyProxy items open anything; clicks on other content are ignored.
                if (proxy is ROPropertyProxy)
                {
                    Model.RequestOpenItem((proxy as ROPropertyProxy).ProxiedObject);
                }
            }
        }
    }
}
