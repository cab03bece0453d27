/*
 * Holds the history entries and the selected index for the history dialog, and marks the entries
 * that would be undone. OK and Cancel close the dialog through IDialogWindowAccess with a true or
 * false result.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;
using System.ComponentModel;

namespace Norrovio.OntologyDesigner.Common.Windows
{
    class HistoryWindowViewModel : INotifyPropertyChanged
    {
        #region Constructors

        public HistoryWindowViewModel(IDialogWindowAccess dialogAccess)
        {
            ObjectHelper.CheckNotNull(dialogAccess, "dialogAccess");

            this.dialogAccess = dialogAccess;

            entries = null;
            // Starts at 0, so the window's Steps reports 1 until the index changes.
            selectedIndex = 0;
            okCommand = new SimpleCommand((obj) => { DoOk(); });
            cancelCommand = new SimpleCommand((obj) => { DoCancel(); });
        }

        #endregion

        #region Methods

        /// <summary>
        /// Marks every entry up to and including selectedIndex for undo and clears the mark on the
        /// rest, in enumeration order. With four entries and index 1, entries 0 and 1 are marked.
        /// With -1 (no selection), none are marked. Entries must have been set first.
        /// </summary>
        public void HandleSelectionChanged(int selectedIndex)
        {
            int count = 0;
            foreach (var entry in entries)
                entry.SelectedForUndo = count++ <= selectedIndex;        
        }

        private void DoCancel()
        {
            dialogAccess.CancelDialog();
        }

        private void DoOk()
        {
            dialogAccess.ConfirmDialog();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The window's Steps property adds one to this value.
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                OnPropertyChanged("SelectedEntry");
            }
        }

        public IEnumerable<HistoryEntryProxy> Entries
        {
            get { return entries; }
            set
            {
                entries = value;
                OnPropertyChanged("Entries");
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

        #region Fields

        private IEnumerable<HistoryEntryProxy> entries;
        private int selectedIndex;
        private SimpleCommand okCommand, cancelCommand;
        private IDialogWindowAccess dialogAccess;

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
