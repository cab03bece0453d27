/*
 * Backs the property base class picker with one display item per PropertyBaseClassTypes value, a
 * filterable view over them, the selected item, the new property name and a filter string.
 * FilterText edits restart a 500 ms timer, and its tick recomputes IsFilteredOut and refreshes the
 * view. OK, enabled only while an item is selected, and Cancel set the owning dialog's result
 * through IDialogWindowAccess. The dialog then reads SelectedBaseClassType and PropertyName.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Windows
{
    internal class PropertyBaseClassTypesDialogViewModel : INotifyPropertyChanged
    {
        #region Fields
        
        private DisplayItem<PropertyBaseClassTypes> selectedBaseClassType;
        private ICollectionView availableBaseClassesView;
        private List<DisplayItem<PropertyBaseClassTypes>> availableBaseClasses;
        private string name;
        private string filterText;
        /// <summary>
        /// Debounce timer: each FilterText change restarts it, and its tick stops it so filtering
        /// runs once per pause in typing.
        /// </summary>
        private DispatcherTimer filterTimer;
        private SimpleCommand okCommand, cancelCommand;
        private IDialogWindowAccess dialogAccess;
        
        #endregion

        #region Methods

        private void HandleFilterTimerTick(object sender, System.EventArgs e)
        {
            filterTimer.Stop();

            // Case-insensitive substring match on Name, and an empty or null filter shows
            // everything. For example, "ab" keeps a name like "xAbc" and hides names without those
            // letters in sequence.
            DisplayItemFilter.PerformFiltering(availableBaseClasses, new DisplayItemFilterInfo(filterText));

            // Refresh makes the view re-apply its Filter to the updated flags.
            availableBaseClassesView.Refresh();
        }

        private void DoCancel(object obj)
        {
            dialogAccess.CancelDialog();
        }

        private bool CanConfirm(object arg)
        {
            // BaseClassType on the dialog dereferences the selection's Data, so confirming
            // requires a non-null selection.
            return SelectedBaseClassType != null;
        }

        private void DoOk(object obj)
        {
            dialogAccess.ConfirmDialog();
        }

        #endregion 
        
        #region Constructors

        public PropertyBaseClassTypesDialogViewModel(IDialogWindowAccess dialogAccess)
        {
            ObjectHelper.CheckNotNull(dialogAccess, "dialogAccess");
            this.dialogAccess = dialogAccess;

            // Enum.GetValues yields every declared value, ordered by underlying value, so each
            // enum member gets an item. Its documentation is looked up once for each of the three
            // fields.
            availableBaseClasses =
                (
                from ct in (PropertyBaseClassTypes[])System.Enum.GetValues(typeof(PropertyBaseClassTypes))
                select new DisplayItem<PropertyBaseClassTypes>
                {
                    Data = ct,
                    Name = ct.ToString(),
                    Description = Common.DocumentationProvider.GetDocumentationFor(ct).Description,
                    IsFilteredOut = false,
                    IconKey = Common.DocumentationProvider.GetDocumentationFor(ct).IconKey,
                    Image = Common.DocumentationProvider.GetDocumentationFor(ct).Image

                }).ToList();

            availableBaseClassesView = CollectionViewSource.GetDefaultView(availableBaseClasses);

            // Without filter support the flags are still computed, but every item remains listed.
            if (availableBaseClassesView.CanFilter)
            {
                availableBaseClassesView.Filter = (di) => { return ((DisplayItem<PropertyBaseClassTypes>)di).IsFilteredOut == false; };
            }

            selectedBaseClassType = null;
            // Initial text for the name box, which PropertyName exposes.
            name = "NewProperty";
            
            filterTimer = new DispatcherTimer();
            filterTimer.Interval = System.TimeSpan.FromMilliseconds(500);
            filterTimer.Tick += new System.EventHandler(HandleFilterTimerTick);
            
            okCommand = new SimpleCommand(DoOk, CanConfirm);
            cancelCommand = new SimpleCommand(DoCancel);
        }

        #endregion

        #region Properties
        
        public ICollectionView AvailableBaseClassesView
        {
            get
            {
                return availableBaseClassesView;
            }
        }

        public DisplayItem<PropertyBaseClassTypes> SelectedBaseClassType
        {
            get
            {
                return selectedBaseClassType;
            }
            set
            {
                selectedBaseClassType = value;

				// Signals the OK command so CanConfirm is evaluated again for the new selection.
				okCommand.NotifyCanExecuteChanged();
                OnPropertyChanged("SelectedBaseClassType");
            }
        }

        public string FilterText
        {
            get
            {
                return filterText;
            }
            set
            {
                filterText = value;

                // Stopping and starting again restarts the 500 ms interval, so filtering waits
                // until typing pauses.
                if(filterTimer.IsEnabled)
                    filterTimer.Stop();

                filterTimer.Start();

                OnPropertyChanged("FilterText");
            }
        }

        public string PropertyName
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                // The notification uses the public property name, not the field's, so bindings to
                // PropertyName update.
                OnPropertyChanged("PropertyName");
            }
        }

        public ICommand OkCommand
        {
            get
            {
                return okCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand;
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
	
		#endregion
    }
}
