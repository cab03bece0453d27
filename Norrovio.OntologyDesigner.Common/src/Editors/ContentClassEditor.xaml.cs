/*
 * Code-behind for the content class editor. It creates the icon and add-property commands before
 * the XAML loads and opens the object behind a double-clicked list item. Icon files are checked
 * inside the open dialog, so the dialog stays open on a bad choice. ContentClassImageConverter
 * turns a class type into an icon resource key.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Common.Controls.Containers;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Wpf;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Media.Imaging;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    /// <summary>
    /// Interaction logic for ContentClassEditor.xaml
    /// </summary>
    public partial class ContentClassEditor
    {
        /// <summary>
        /// Null whenever DataContext is not a ContentClassEditorViewModel; only DoAddProperty and
        /// IsEditing check for that.
        /// </summary>
        private ContentClassEditorViewModel Model => DataContext as ContentClassEditorViewModel;

        private void HandleListboxDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked element, so a click on text inside an item still finds its
            // ListBoxItem.
            var listboxItem = UIElementHelper.GetParent((DependencyObject)e.OriginalSource, typeof(ListBoxItem));
            if (listboxItem is ListBoxItem)
            {
                var data = (listboxItem as ListBoxItem).DataContext;
                if (data is BasePropertyProxy)
                {
                    Model.RequestOpenItem((data as BasePropertyProxy).ProxiedObject);
                }
            }
        }

        private void DoChooseIcon()
        {
            var d = new OpenFileDialog();

            d.Filter = "All image files (*.bmp, *.png, *.jpg, *.gif)|*.bmp;*.png;*.jpg;*.gif";

            // Setting Cancel keeps the dialog open so another file can be picked, and ShowDialog
            // returns true only for a file that passed both checks.
            d.FileOk += (o, e) =>
            {
                BitmapImage image;
                try
                {
                    image = new BitmapImage(new System.Uri(d.FileName));
                }
                catch (System.Exception ex)
                {
                    // A damaged file or one that is no image is rejected like a wrong size.
                    MessageBox.Show("Image could not be read: " + ex.Message);
                    e.Cancel = true;
                    return;
                }

                if (image.PixelWidth != 16 || image.PixelHeight != 16)
                {
                    MessageBox.Show("Image should be exactly 16x16 pixels of size!");
                    e.Cancel = true;
                }
            };

            // The file is loaded a second time after the dialog closes; the Icon setter then
            // converts it to the stored pixel layout.
            if (d.ShowDialog() == true) Model.Icon = new BitmapImage(new System.Uri(d.FileName));
        }

        public ICommand ChooseIconCommand { get; private set; }

        private void DoAddProperty()
        {
            if (Model != null) Model.AddProperty();
        }

        public ICommand AddPropertyCommand { get; private set; }

        public ContentClassEditor()
        {
            // The commands are set before InitializeComponent because these properties raise no
            // change notification, so bindings made during loading must already find them.
            ChooseIconCommand = new SimpleCommand((obj) => { DoChooseIcon(); });

            AddPropertyCommand = new SimpleCommand((obj) => { DoAddProperty(); });

            InitializeComponent();

            // Fills the type combo box with every enum value in declaration order.
            foreach (var val in System.Enum.GetValues(typeof(ContentClassTypes))) cbType.Items.Add(val);
        }

        public override bool IsEditing(object item)
        {
            // Compares by reference, so only the exact object being edited matches.
            return (Model != null && Model.EditedObject == item);
        }
    }

    public class ContentClassImageConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is ContentClassTypes)
            {
                return ImageUtils.GenerateContentClassIconKey((ContentClassTypes)value);
            }

            // DoNothing leaves the binding target unchanged for anything that is not a class type.
            return System.Windows.Data.Binding.DoNothing;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported.
            throw new System.NotSupportedException();
        }

    }
}
