/*
 * Backs the class type picker: it builds display items for two content class types, exposes them
 * through a filterable collection view, and tracks the selected item, the new class name and a
 * filter string. Each FilterText edit restarts a 500 ms timer, and its tick recomputes every
 * item's IsFilteredOut flag and refreshes the view so hidden items drop out. OK and Cancel call
 * back into the owning window through IDialogWindowAccess, which sets its dialog result. OK can
 * run only while an item is selected. The dialog reads SelectedClassType and Name once it closes.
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
    internal class ClassTypeDialogViewModel : INotifyPropertyChanged
    {
        #region Fields

        private DisplayItem<ContentClassTypes> selectedClassType;
        private ICollectionView availableClassesView;
        private List<DisplayItem<ContentClassTypes>> availableClasses;
        private string name;
        private string filterText;
        /// <summary>
        /// Started or restarted by each FilterText change and stopped on its own tick, so filtering
        /// runs once, 500 ms after the last edit.
        /// </summary>
        private DispatcherTimer filterTimer;
        private SimpleCommand okCommand, cancelCommand;
        private IDialogWindowAccess dialogAccess;
        
        #endregion 
        
        #region Methods

        private void HandleFilterTimerTick(object sender, System.EventArgs e)
        {
            // Stopped first so a burst of typing produces a single filter pass.
            filterTimer.Stop();

            // Case-insensitive substring match on each item's Name, and a null or empty filter
            // clears every flag. For example, "inner" hides ContentClass and leaves
            // InnerContentClass visible.
            DisplayItemFilter.PerformFiltering(availableClasses, new DisplayItemFilterInfo(filterText));

            // Setting the flags alone changes nothing on screen; Refresh makes the view re-run its
            // Filter predicate against them.
            availableClassesView.Refresh();
        }

        private bool CanConfirm(object arg)
        {
            // The owning dialog reads SelectedClassType.Data after confirming, so OK must stay
            // unavailable until something is selected.
            return SelectedClassType != null;
        }

        private void DoCancel(object obj)
        {
            dialogAccess.CancelDialog();
        }

        private void DoOk(object obj)
        {
            dialogAccess.ConfirmDialog();
        }

        #endregion
        
        #region Constructor

        public ClassTypeDialogViewModel(IDialogWindowAccess dialogAccess)
        {
            ObjectHelper.CheckNotNull(dialogAccess, "dialogAccess");
            this.dialogAccess = dialogAccess;

            // Only ContentClass and InnerContentClass are offered, the two types that get a native
            // base class on creation. All items start visible.
            availableClasses =
                (
                from ct in new[] { ContentClassTypes.ContentClass, ContentClassTypes.InnerContentClass }
                select new DisplayItem<ContentClassTypes>
                {
                    Data = ct,
                    Name = ct.ToString(),
                    IsFilteredOut = false,
                    Description = Common.DocumentationProvider.GetDocumentationFor(ct).Description,
                    IconKey = Common.DocumentationProvider.GetDocumentationFor(ct).IconKey,
                    Image = Common.DocumentationProvider.GetDocumentationFor(ct).Image

                }).ToList();

            availableClassesView = CollectionViewSource.GetDefaultView(availableClasses);

            // If the view cannot filter, the flags are still set but every item stays visible.
            if (availableClassesView.CanFilter)
            {
                availableClassesView.Filter = (di) => { return ((DisplayItem<ContentClassTypes>)di).IsFilteredOut == false; };
            }

            // With no selection, CanConfirm is false and OK starts disabled.
            selectedClassType = null;
            name = "NewClass";

            filterTimer = new DispatcherTimer();
            filterTimer.Interval = System.TimeSpan.FromMilliseconds(500);
            filterTimer.Tick += new System.EventHandler(HandleFilterTimerTick);

            okCommand = new SimpleCommand(DoOk, CanConfirm);
            cancelCommand = new SimpleCommand(DoCancel);

        }

        #endregion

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

                // Stopping and starting again restarts the interval, pushing the filter pass back
                // 500 ms on every change.
                if(filterTimer.IsEnabled)
                    filterTimer.Stop();

                filterTimer.Start();


                OnPropertyChanged("FilterText");
            }
        }

        public ICollectionView AvailableClassesView
        {
            get
            {
                return availableClassesView;
            }
        }

        public DisplayItem<ContentClassTypes> SelectedClassType
        {
            get
            {
                return selectedClassType;
            }
            set
            {
                selectedClassType = value;

				// Signals the OK command so CanConfirm is evaluated again for the new selection.
				okCommand.NotifyCanExecuteChanged();
                OnPropertyChanged("SelectedClassType");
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

        #endregion

		#region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region Commands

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
    }
}
