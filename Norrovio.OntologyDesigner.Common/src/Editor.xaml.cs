/*
 * Hosts the ontology editor view. The constructor builds an EditorViewModel with this control's
 * dispatcher and with the control itself as IEditorAccess, loads the structure tree and makes the
 * model the DataContext. Mouse and selection events on the tree are narrowed to the TreeViewItem
 * actually clicked and then forwarded to the model. The IEditorAccess members let the model ask
 * for user input through modal dialogs, write to the IDE output pane and drive a single progress
 * window. A ThemeColor dependency property, bound to the IDE window colour, rebuilds the merged
 * resource dictionaries so the images match a bright or dark theme.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Controls;
using Norrovio.OntologyDesigner.Common.EditorDependencies;
using Norrovio.OntologyDesigner.Common.Editors;
using Norrovio.OntologyDesigner.Common.StructureTree;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Common.VSTheme;
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Common.Windows;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;

namespace Norrovio.OntologyDesigner.Common
{
    /// <summary>
    /// Interaction logic for Editor.xaml
    /// </summary>
    public partial class Editor : UserControl, IEditorAccess
    {
        /// <summary>
        /// Defaults to white; the change callback runs whenever the resolved colour differs from
        /// its previous value.
        /// </summary>
        public static readonly DependencyProperty ThemeColorProperty =
            DependencyProperty.Register(
                "ThemeColor",
                typeof(Color),
                typeof(Editor),
                new PropertyMetadata(Colors.White, ThemeColorPropertyChanged));

        /// <summary>
        /// Created once in the constructor; every tree event and public method forwards to it.
        /// </summary>
        private EditorViewModel model;
        private IIdeAccess ideAccess;
        /// <summary>
        /// Holds at most one progress window at a time and is null whenever none is open.
        /// </summary>
        private ProgressWindow progressWindow;

        /// <summary>
        /// ideAccess must not be null, because it supplies the output pane used by the
        /// IEditorAccess members.
        /// </summary>
        public Editor(IIdeAccess ideAccess)
        {
            if (ideAccess == null)
            {
                throw new ArgumentNullException("ideAccess");
            }

            this.ideAccess = ideAccess;
            // Must run before the model is built, since HandleFilterApplied reads the tsdTree
            // element that the XAML creates.
            InitializeComponent();

            // The model receives this control's Dispatcher and the control itself, and reaches the
            // dialog and output methods below through it.
            model = new EditorViewModel(this.Dispatcher, this, ideAccess);
            model.TextFilterApplied += HandleFilterApplied;
            // The tree is loaded before DataContext is set, so the model is already populated when
            // bindings first evaluate against it.
            model.LoadTreeStructure();
            DataContext = model;

            progressWindow = null;

            // Workaround! http://connect.microsoft.com/VisualStudio/feedback/details/630658/explicitstylereferences-dynamicresource-causes-deserialization-xamlparseexception-on-access-to-the-control
            SetResourceReference(ThemeColorProperty, VsColors.WindowKey);

            var bluePrintBuilder = new StringBuilder();

            var colorInfos = typeof(VsColors).GetProperties();
            foreach (var property in colorInfos)
            {
                var key = (string)property.GetValue(null);
                var color = TryFindResource(key);
                if (color != null)
                {
                    bluePrintBuilder.AppendFormat("<Color x:Key=\"{0}\">{1}</Color>\n", key, color.ToString());
                }
            }

            var brushInfos = typeof(VsBrushes).GetProperties();
            foreach (var property in brushInfos)
            {
                var key = (string)property.GetValue(null);
                var brush = TryFindResource(key);
                if (brush != null)
                {
                    if (brush is SolidColorBrush)
                    {
                        bluePrintBuilder.AppendFormat("<SolidColorBrush x:Key=\"{0}\">{1}</SolidColorBrush>\n", key, brush.ToString());
                    }
                    else if (brush is LinearGradientBrush)
                    {
                        var linearGradientBrush = brush as LinearGradientBrush;
                        bluePrintBuilder.AppendFormat("<LinearGradientBrush x:Key=\"{0}\">\n", key);
                        bluePrintBuilder.Append("    <GradientStops>\n");
                        for (int i = 0; i < linearGradientBrush.GradientStops.Count; i++)
                        {
                            bluePrintBuilder.AppendFormat(
                                "        <GradientStop Color=\"{0}\" Offset=\"{1}\" />\n",
                                linearGradientBrush.GradientStops[i].Color.ToString(),
                                linearGradientBrush.GradientStops[i].Offset);
                        }
                        bluePrintBuilder.Append("    </GradientStops>\n");
                        bluePrintBuilder.Append("</LinearGradientBrush>\n");
                    }
                }
            }
        }

        /// <summary>
        /// Expands the whole subtree of every root after a text filter is applied, so the filtered
        /// tree is shown fully open.
        /// </summary>
        private void HandleFilterApplied(object sender, EventArgs e)
        {
            foreach (var item in tsdTree.ItemContainerGenerator.Items)
            {
                // ContainerFromItem maps each root data item to its generated TreeViewItem.
                var rootItem = (TreeViewItem)tsdTree.ItemContainerGenerator.ContainerFromItem(item);
                rootItem.ExpandSubtree();
            }
        }

        /// <summary>
        /// sender is a TreeViewItem; because the event bubbles, each ancestor TreeViewItem receives
        /// the same click after it.
        /// </summary>
        private void HandleLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Acts only on a double click where this sender is the nearest TreeViewItem above the
            // original source, so only the innermost item opens its data.
            if (e.ClickCount == 2 &&
                e.OriginalSource is DependencyObject &&
                sender != null &&
                sender == UIElementHelper.GetParent((DependencyObject)e.OriginalSource, typeof(TreeViewItem)))
            {
                var item = (TreeViewItem)sender;
                if (item.DataContext is StructureTreeItem)
                {
                    var structureItem = item.DataContext as StructureTreeItem;
                    this.model.OpenItem(structureItem.Data);

                    // Marking the event handled means ancestor items and later handlers skip this
                    // double click.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Applies the same innermost-item check as the left-button handler, without the click
        /// count.
        /// </summary>
        private void HandleRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is DependencyObject &&
                sender != null &&
                sender == UIElementHelper.GetParent((DependencyObject)e.OriginalSource, typeof(TreeViewItem)))
            {
                var item = (TreeViewItem)sender;
                // Selecting the item first updates the model through TreeviewSelectedItemChanged
                // before its context menu opens.
                item.IsSelected = true;

                var structureItem = item.DataContext as StructureTreeBaseItem;
                if (structureItem != null && !string.IsNullOrEmpty(structureItem.ContextMenuResourceKey))
                {
                    // Get context menu for possibly non existing context menu!
                    var contextMenuKey = structureItem.ContextMenuResourceKey;
                    // The key comes from the tree item and is looked up in this control's own
                    // Resources; a missing key or an entry that is not a ContextMenu leaves
                    // contextMenu null, and no menu opens.
                    var contextMenu = this.Resources[contextMenuKey] as ContextMenu;
                    if (contextMenu != null)
                    {
                        contextMenu.PlacementTarget = item;
                        // The menu's commands bind against the view model, not against the tree
                        // item.
                        contextMenu.DataContext = this.model;
                        contextMenu.IsOpen = true;
                    }
                }
            }
        }

        private void HandleEditItem(BaseObject item)
        {
            this.model.OpenItem(item);
        }

        /// <summary>
        /// Any double click on the issue list runs OpenIssueCommand with a null parameter; sender
        /// and the clicked element are not inspected.
        /// </summary>
        private void HandleIssueDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.model.OpenIssueCommand.Execute(null);
        }

        private void TreeviewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A new value that is not a StructureTreeBaseItem reaches the model as null.
            var selectedItem = e.NewValue as StructureTreeBaseItem;
            model.NotifySelectedItemChanged(selectedItem);
        }

        private void HeaderBox_CloseClick(object sender, RoutedEventArgs e)
        {
            // Closing only clears the model flag; the control changes nothing itself.
            model.IssuesPaneVisible = false;
        }

        private async void CheckNewerVersion(Dispatcher dispatcher)
        {
        }

        #region IEditorAccess methods

        void IEditorAccess.ClearOutput()
        {
            // Output requests go straight to the IDE output pane held by ideAccess.
            this.ideAccess.OutputPane.Clear();
        }

        MessageBoxResult IEditorAccess.Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(messageBoxText, caption, button, icon);
        }

        /// <summary>
        /// Each New* method shows a modal dialog and returns null unless ShowDialog returns true,
        /// so both cancel and close yield null.
        /// </summary>
        NewClassData IEditorAccess.NewContentClass()
        {
            var classTypeDialog = new ClassTypeDialog();
            if (classTypeDialog.ShowDialog() == true)
            {
                return new NewClassData { ClassType = classTypeDialog.ClassType, Name = classTypeDialog.ClassName };
            }

            return null;
        }

        NewPropertyClassData IEditorAccess.NewPropertyClass()
        {
            var propertyBaseClassTypesDialog = new PropertyBaseClassTypesDialog();
            if (propertyBaseClassTypesDialog.ShowDialog() == true)
            {
                return new NewPropertyClassData { BaseClassType = propertyBaseClassTypesDialog.BaseClassType, Name = propertyBaseClassTypesDialog.PropertyName };
            }

            return null;
        }

        NewPropertyData IEditorAccess.NewProperty(IEditorDispatcher dispatcher)
        {
            var propertyClassDialog = new PropertyClassDialog(dispatcher);
            if (propertyClassDialog.ShowDialog() == true)
            {
                return new NewPropertyData { PropertyClass = propertyClassDialog.PropertyClass, Name = propertyClassDialog.PropertyName };
            }

            return null;
        }

        NewScriptData IEditorAccess.NewScript()
        {
            var scriptDialog = new ScriptDialog();
            if (scriptDialog.ShowDialog() == true)
            {
                return new NewScriptData { ScriptType = scriptDialog.ScriptTypes };
            }

            return null;
        }

        HistoryUndoData IEditorAccess.ShowUndo(IEnumerable<HistoryEntryProxy> entries)
        {
            // entries is checked before any window is built; the result wraps the window's Steps
            // value.
            ObjectHelper.CheckNotNull(entries, "entries");

            var historyWindow = new HistoryWindow();
            historyWindow.Entries = entries;

            if (historyWindow.ShowDialog() == true)
            {
                return new HistoryUndoData(historyWindow.Steps);
            }

            return null;
        }

        void IEditorAccess.OutputString(string message)
        {
            this.ideAccess.OutputPane.OutputString(message);
        }

        void IEditorAccess.ShowAbout()
        {
            var dialog = new AboutWindow();
            dialog.ShowDialog();
        }
        
        void IEditorAccess.ShowOutput()
        {
            ideAccess.OutputPane.Activate();
        }

        void IEditorAccess.ShowProgressWindow()
        {
            // Reuses the window held in progressWindow if there is one.
            if (progressWindow == null)
            {
                progressWindow = new ProgressWindow();
            }
            progressWindow.Show();
        }

        void IEditorAccess.SetProgress(string task, int progress)
        {
            // Opens the window on first use, so SetProgress works without a prior
            // ShowProgressWindow call.
            if (progressWindow == null)
            {
                progressWindow = new ProgressWindow();
                progressWindow.Show();
            }

            progressWindow.Task = task;
            progressWindow.Progress = progress;

            // Invoking an empty action synchronously at Render priority makes the dispatcher
            // process pending work at that priority and above. The new task text and value are
            // therefore drawn even while the caller keeps the UI thread busy.
            progressWindow.Dispatcher.Invoke(DispatcherPriority.Render, new Action(() => { }));
        }

        void IEditorAccess.HideProgressWindow()
        {
            if (progressWindow != null)
            {
                // A closed WPF window cannot be shown again, so the field is cleared and the next
                // call creates a fresh window.
                progressWindow.Close();
                progressWindow = null;
            }
        }

        #endregion

        protected override async void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Check for new version of the plugin
            CheckNewerVersion(this.Dispatcher);
        }

        #region Public methods

        public void SetDocument(Document document)
        {
            // The control keeps no document reference of its own; the state lives in the model.
            model.Document = document;
        }

        public void SetErrorMessage(string message)
        {
            // The message is only stored on the model, like the document in SetDocument.
            model.ErrorMessage = message;
        }

        #endregion

        #region ThemeColor property methods

        public Color ThemeColor
        {
            get { return (Color)GetValue(ThemeColorProperty); }
            set { SetValue(ThemeColorProperty, value); }
        }

        /// <summary>
        /// This static callback is required by the registration and forwards to the Editor instance
        /// whose value changed.
        /// </summary>
        private static void ThemeColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Editor)
            {
                (d as Editor).ThemeColorChanged();
            }
        }

        public bool Changed
        {
            // Read from the model on each access; the control keeps no change tracking of its own.
            get { return this.model.Changed; }
        }

        private void ThemeColorChanged()
        {
            // The mean of the three channels, computed in float. For example, white (255,255,255)
            // gives 255 and picks Bright, while (30,30,30) gives 30 and picks Dark. (128,128,127)
            // averages about 127.7 and still picks Dark.
            var avg = (ThemeColor.R + (float)ThemeColor.G + ThemeColor.B) / 3;

            if (avg >= 128)
            {
                // Clearing first stops repeated theme changes from stacking dictionaries on top of
                // each other.
                this.Resources.MergedDictionaries.Clear();

                var imageSetDictionary = new ResourceDictionary();
                imageSetDictionary.Source = new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Bright.xaml");
                this.Resources.MergedDictionaries.Add(imageSetDictionary);
            }
            else
            {
                this.Resources.MergedDictionaries.Clear();

                var imageSetDictionary = new ResourceDictionary();
                imageSetDictionary.Source = new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Dark.xaml");
                this.Resources.MergedDictionaries.Add(imageSetDictionary);
            }

            // Styles and icons are added after the image set; among merged dictionaries, the one
            // added later wins when keys repeat.
            ResourceDictionary stylesDictionary = new ResourceDictionary();
            stylesDictionary.Source = new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/VSTheme/VSStyles.xaml");
            this.Resources.MergedDictionaries.Add(stylesDictionary);

            ResourceDictionary iconsDictionary = new ResourceDictionary();
            iconsDictionary.Source = new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Icons.xaml");
            this.Resources.MergedDictionaries.Add(iconsDictionary);
        }

        #endregion
    }
}
