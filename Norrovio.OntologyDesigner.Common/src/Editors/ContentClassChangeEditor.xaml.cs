/*
 * Code-behind for the content class change editor, which takes its view model from DataContext. It
 * offers an icon picker command that accepts only 16x16 images. It asks for confirmation before
 * running the view model's delete-change command, and it opens a property when its list entry is
 * double-clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    /// <summary>
    /// Interaction logic for ContentClassChangeEditor.xaml
    /// </summary>
    public partial class ContentClassChangeEditor: BaseEditor
    {
        public ICommand ChooseIconCommand { get; private set; }

        private void DoChooseIcon()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "All image files (*.bmp, *.png, *.jpg, *.gif)|*.bmp;*.png;*.jpg;*.gif";
            // Runs while the dialog is still open, and setting e.Cancel keeps it open so another
            // file can be picked. Example: a 32x32 PNG decodes fine but fails the size check, so
            // the message is shown and the file is refused.
            dialog.FileOk += (object o, System.ComponentModel.CancelEventArgs e) =>
                {
                    BitmapImage img;
                    try
                    {
                        img = new BitmapImage(new Uri(dialog.FileName));
                    }
                    catch (Exception ex)
                    {
                        // A damaged file or one that is no image is rejected like a wrong size.
                        MessageBox.Show("Image could not be read: " + ex.Message);
                        e.Cancel = true;
                        return;
                    }

                    if (img.PixelWidth != 16 || img.PixelHeight != 16)
                    {
                        MessageBox.Show("Image should be exactly 16x16 pixels of size!");
                        e.Cancel = true;
                    }

                };

            // The file is decoded again here because the image checked in the FileOk handler is
            // local to that handler.
            if (dialog.ShowDialog() == true)
            {
                Model.Icon = new BitmapImage(new Uri(dialog.FileName));
            }
        }

        /// <summary>
        /// Yields null when DataContext is unset or holds another type.
        /// </summary>
        private ContentClassChangeEditorViewModel Model
        {
            get
            {
                return DataContext as ContentClassChangeEditorViewModel;
            }
        }

        public ContentClassChangeEditor()
        {
            // Assigned before InitializeComponent because the property raises no change
            // notification, so XAML bindings must find it already set.
            ChooseIconCommand = new SimpleCommand(obj =>
            {
                DoChooseIcon();
            });

            InitializeComponent();
        }

        private void bDeleteChange_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to remove this change?", "Ontology Designer", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Model.DeleteChangeCommand.Execute(null);
            }
        }

        // Double-clicking a property inside the property list
        // invokes this method
        private void PropertyListMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked element to its ListBoxItem, so a click anywhere inside an
            // entry counts. A double-click outside any entry does nothing, and so does an entry
            // whose data is not an ROPropertyProxy.
            object item = UIElementHelper.GetParent(e.OriginalSource as DependencyObject, typeof(ListBoxItem));
            if (item is ListBoxItem)
            {
                object o = (item as ListBoxItem).DataContext;
                if (o is ROPropertyProxy)
                {
                    Model.RequestOpenItem((o as ROPropertyProxy).ProxiedObject);
                }
            }
        }
    }
}
