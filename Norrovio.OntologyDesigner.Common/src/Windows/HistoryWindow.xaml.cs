/*
 * Dialog that lists undo history entries. The Entries dependency property forwards each new value
 * to the HistoryWindowViewModel held in DataContext. List selection changes are passed to that
 * model so it can mark which entries would be undone. After the dialog closes, the caller reads
 * Steps, which counts the selected entry and all entries before it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Windows
{
    /// <summary>
    /// Interaktionslogik für HistoryWindow.xaml
    /// </summary>
    public partial class HistoryWindow : BaseDialogWindow
    {

        #region Dependency properties
        
        public static readonly DependencyProperty EntriesProperty =
            DependencyProperty.Register("Entries", typeof(IEnumerable<HistoryEntryProxy>), typeof(HistoryWindow), new PropertyMetadata(null, EntriesPropertyChanged));
        
        #endregion

        #region Constructors

        public HistoryWindow()
        {
            // The view model is created before the XAML loads, so a value for Entries applied
            // during InitializeComponent already finds a Model to forward to.
            DataContext = new HistoryWindowViewModel(this);

            InitializeComponent();
        }

        #endregion

        #region Methods

        private static void EntriesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is HistoryWindow)
                (d as HistoryWindow).EntriesChanged();
        }

        private void EntriesChanged()
        {
            // Keeps the view model's copy in step with the dependency property, so the model's
            // selection handling works on the current entries.
            Model.Entries = Entries;
        }

        #endregion

        #region Properties

        private HistoryWindowViewModel Model
        {
            // Null if DataContext is replaced by any other object.
            get { return this.DataContext as HistoryWindowViewModel; }
        }

        /// <summary>
        /// Entries to show in the window.
        /// </summary>
        public IEnumerable<HistoryEntryProxy> Entries
        {

            get { return (IEnumerable<HistoryEntryProxy>)GetValue(EntriesProperty); }
            set
            {
                SetValue(EntriesProperty, value);
            }
        }

        public int Steps
        {
            // Converts the zero-based index into a count. Selecting the third entry (index 2)
            // gives 3 steps.
            get { return Model.SelectedIndex + 1; }
        }

        #endregion

        private void HandleEntryListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Model.HandleSelectionChanged(lbEntryList.SelectedIndex); 
        }
    }
}
