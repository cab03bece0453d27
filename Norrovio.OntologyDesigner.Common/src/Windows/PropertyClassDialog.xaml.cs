/*
 * Lets the user pick a property class and enter a name for a new property. The view model wraps
 * each property class from the editor dispatcher, together with its documentation, in a display
 * item. These items are exposed through their default collection view, filtered on IsFilteredOut
 * and sorted by Name. Special classes stay hidden until ShowSpecialClasses is set. Typed filter
 * text is applied 500 ms after the last edit, while toggling special classes filters at once.
 * After the view model confirms through IDialogWindowAccess, callers read PropertyClass and
 * PropertyName from the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;
using Norrovio.OntologyDesigner.Common.Common;
using System.Windows.Threading;
using Norrovio.OntologyDesigner.Common.Editors;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Windows
{
	/// <summary>
	/// Interaction logic for PropertyClassDialog.xaml
	/// </summary>
	public partial class PropertyClassDialog : BaseDialogWindow
	{
		PropertyClassDialogViewModel model;

		#region Command handlers (for non-native commands)

		/// <summary>
		/// OK is enabled only when the selected item carries data, so a double-click on empty space
		/// or with nothing selected does nothing.
		/// </summary>
		private void ListDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// If a double-click occurs while the OK button is available, execute the command.
			if (model.OkCommand.CanExecute(null))
				model.OkCommand.Execute(null);
		}
		#endregion

        public PropertyClassDialog(IEditorDispatcher editorDispatcher)
		{
			this.InitializeComponent();

            // The dialog passes itself as IDialogWindowAccess, which is how the view model's OK
            // and Cancel commands close it.
            model = new PropertyClassDialogViewModel(this, editorDispatcher);
			this.DataContext = model;
		}

        /// <summary>
        /// Read this after the dialog is confirmed; OK is only enabled once a selected item with
        /// non-null Data exists.
        /// </summary>
        public PropertyClass PropertyClass
		{
			get
			{
				return model.SelectedPropertyClass.Data;
			}
		}

        public string PropertyName
		{
			get
			{
				return model.Name;
			}
		}
	}

    internal class PropertyClassDisplayItem : DisplayItem<PropertyClass>
    {
        /// <summary>
        /// Copied from the class's IsSpecial flag; special items stay hidden while
        /// ShowSpecialClasses is false.
        /// </summary>
        public bool Special { get; set; }
    }

    internal class PropertyClassDisplayFilterInfo : DisplayItemFilterInfo
    {
        public PropertyClassDisplayFilterInfo(string filter, bool showSpecialClasses)
            : base(filter)
        {
            ShowSpecialClasses = showSpecialClasses;
        }

        public bool ShowSpecialClasses { get; private set; }
    }

    internal static class PropertyClassFilter
    {
        /// <summary>
        /// Sets IsFilteredOut on each item in place; the view's filter predicate reads that flag,
        /// so callers must Refresh the view afterwards. An item is hidden when it is special and
        /// special classes are off, or when info.Name is non-empty and is not a case-insensitive
        /// substring of the item name. For example, the filter "str" keeps "MyString", while a null
        /// name counts as empty and is hidden by any non-empty filter.
        /// </summary>
        public static void PerformFiltering(IEnumerable<PropertyClassDisplayItem> list, PropertyClassDisplayFilterInfo info)
        {
            foreach (PropertyClassDisplayItem item in list)
            {
                item.IsFilteredOut =
                    !info.ShowSpecialClasses && item.Special ||
                    !String.IsNullOrEmpty(info.Name) && !(item.Name ?? "").ToUpperInvariant().Contains(info.Name.ToUpperInvariant());
            }
        }
    }

	internal class PropertyClassDialogViewModel : INotifyPropertyChanged
	{
		private PropertyClassDisplayItem selectedPropertyClass;
		private ICollectionView availablePropertyClassesView;
        private List<PropertyClassDisplayItem> availablePropertyClasses;
		private string name;
		private string filterText;
		/// <summary>
		/// Debounces filter text: typing restarts the timer, and filtering runs only when it ticks.
		/// </summary>
		private DispatcherTimer filterTimer;
        private IEditorDispatcher editorDispatcher;
		private bool showSpecialClasses;

		private SimpleCommand okCommand;
		private SimpleCommand cancelCommand;

		private IDialogWindowAccess dialogAccess;

		private void HandleFilterTimerTick(object sender, EventArgs e)
		{
			// Stopping on the first tick makes the filter run once per pause rather than every 500
			// ms.
			filterTimer.Stop();

			FilterItems();
		}

		private void FilterItems()
		{
			// Perform the actual filtering and refresh the view.
			PropertyClassFilter.PerformFiltering(availablePropertyClasses, new PropertyClassDisplayFilterInfo(filterText, showSpecialClasses));
			availablePropertyClassesView.Refresh();
		}

		#region Commands
		private void DoCancel(object obj)
		{
			dialogAccess.CancelDialog();
		}

		private bool CanConfirm(object arg)
		{
			// Both checks are needed, since a display item may exist with a null Data.
			return selectedPropertyClass != null && selectedPropertyClass.Data != null;
		}

		private void DoOk(object obj)
		{
			dialogAccess.ConfirmDialog();
		}
		#endregion

        public PropertyClassDialogViewModel(IDialogWindowAccess dialogAccess, IEditorDispatcher editorDispatcher)
		{
            ObjectHelper.CheckNotNull(editorDispatcher, "editorDispatcher");
            this.editorDispatcher = editorDispatcher;

            ObjectHelper.CheckNotNull(dialogAccess, "dialogAccess");
			this.dialogAccess = dialogAccess;

			// Each class is wrapped exactly once here, so the list stays fixed for the dialog's
			// lifetime and filtering only toggles flags.
			availablePropertyClasses = editorDispatcher.GetPropertyClasses().Select(
                    pc =>
                    {
                        DocumentationProvider.Documentation doc = DocumentationProvider.GetDocumentationFor(pc);
                        return new PropertyClassDisplayItem()
                        {
                            Data = pc,
                            Name = pc.Name.Value,
                            Description = doc.Description,
                            IsFilteredOut = false,
                            IconKey = doc.IconKey,
                            Image = doc.Image,
                            Special = pc.IsSpecial.Value,
                        };
                    }
                )
				.ToList();

			// Filtering and sorting are attached only when the view supports them; otherwise every
			// item shows in list order.
			availablePropertyClassesView = CollectionViewSource.GetDefaultView(availablePropertyClasses);
			if (availablePropertyClassesView.CanFilter)
				availablePropertyClassesView.Filter = di => !((DisplayItem<PropertyClass>)di).IsFilteredOut;
			if (availablePropertyClassesView.CanSort)
				availablePropertyClassesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            // Defaults are special classes hidden, nothing selected and a suggested property name.
            showSpecialClasses = false;
			selectedPropertyClass = null;
			name = "NewProperty";

			filterTimer = new DispatcherTimer();
			filterTimer.Interval = TimeSpan.FromMilliseconds(500.0f);
			filterTimer.Tick += HandleFilterTimerTick;

			okCommand = new SimpleCommand(DoOk, CanConfirm);
			cancelCommand = new SimpleCommand(DoCancel);

			// Items start with IsFilteredOut false, so this first pass is what hides special
			// classes before the dialog is shown.
			FilterItems();
		}

		#region Properties
		public string FilterText
		{
			get
			{
				return filterText;
			}
			set
			{
				filterText = value;
				// Restarting the timer on every change delays filtering until 500 ms after the
				// last keystroke.
				if (filterTimer.IsEnabled)
					filterTimer.Stop();

				filterTimer.Start();

				OnPropertyChanged("FilterText");
			}
		}

		public ICollectionView AvailablePropertyClassesView
		{
			get
			{
				return availablePropertyClassesView;
			}
		}

		public PropertyClassDisplayItem SelectedPropertyClass
		{
			get
			{
				return selectedPropertyClass;
			}
			set
			{
				selectedPropertyClass = value;
				// Re-queries OK availability so the button follows the selection.
				okCommand.NotifyCanExecuteChanged();
				OnPropertyChanged("SelectedPropertyClass");
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
				OnPropertyChanged("Name");
			}
		}

        public bool ShowSpecialClasses
		{
			get
			{
                return showSpecialClasses;
			}
			set
			{
                showSpecialClasses = value;
                OnPropertyChanged("ShowSpecialClasses");
				// Unlike filter text, this change filters immediately without the timer.
				FilterItems();
			}
		}

		public System.Windows.Input.ICommand OkCommand
		{
			get
			{
				return okCommand;
			}
		}

		public System.Windows.Input.ICommand CancelCommand
		{
			get
			{
				return cancelCommand;
			}
		}
		#endregion

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
	}
}
