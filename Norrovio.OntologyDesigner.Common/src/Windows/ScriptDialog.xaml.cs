/*
 * Lets the user pick one ScriptTypes value. The view model lists every enum value as a display
 * item carrying its documentation and exposes them through the default collection view, filtered
 * on IsFilteredOut. Filter text is applied 500 ms after the last edit. OK becomes available once
 * an item is selected, and the dialog then reads ScriptTypes from that selection.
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
using Norrovio.OntologyDesigner.Common;

namespace Norrovio.OntologyDesigner.Common.Windows
{
    /// <summary>
    /// Interaction logic for ScriptDialog.xaml
    /// </summary>
    public partial class ScriptDialog : BaseDialogWindow
	{
		ScriptDialogViewModel model;

		#region Command handlers (for non-native commands)

		/// <summary>
		/// Confirms on double-click only when OK is enabled, that is, when an item is selected.
		/// </summary>
		private void ListDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// If a double-click occurs while the OK button is available, execute the command.
			if (model.OkCommand.CanExecute(null))
				model.OkCommand.Execute(null);
		}
		#endregion

        public ScriptDialog()
		{
			this.InitializeComponent();

			model = new ScriptDialogViewModel(this);
			this.DataContext = model;
		}

        /// <summary>
        /// Meant to be read after confirmation, which requires a selected item.
        /// </summary>
        public Common.ScriptTypes ScriptTypes
		{
			get
			{
				return model.SelectedScriptType.Data;
			}
		}
	}

	internal class ScriptDialogViewModel : INotifyPropertyChanged
	{
        private DisplayItem<ScriptTypes> selectedScriptType;
        private ICollectionView availableScriptTypesView;
        private List<DisplayItem<ScriptTypes>> availableScriptTypes;
		private string filterText;
		private DispatcherTimer filterTimer;

		private SimpleCommand okCommand;
		private SimpleCommand cancelCommand;

		private IDialogWindowAccess dialogAccess;

		private void HandleFilterTimerTick(object sender, EventArgs e)
		{
			// Stop first so one filtering pass runs per pause; DisplayItemFilter sets the flags
			// and Refresh re-applies the view's predicate.
			filterTimer.Stop();

			// Perform the actual filtering and refresh the view.
			DisplayItemFilter.PerformFiltering(availableScriptTypes, new DisplayItemFilterInfo(filterText));
			availableScriptTypesView.Refresh();
		}

		#region Commands

        private bool CanConfirm(object arg)
		{
            // Enum values cannot be null, so a selected item alone is enough, with no check on
            // Data.
            return selectedScriptType != null;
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

        public ScriptDialogViewModel(IDialogWindowAccess dialogAccess)
		{
			ObjectHelper.CheckNotNull(dialogAccess, "dialogAccess");
			this.dialogAccess = dialogAccess;

			// Enum.GetValues returns values ordered by their underlying number, and no sort is
			// added, so the list shows them in that order with ToString names.
			availableScriptTypes = ((ScriptTypes[])Enum.GetValues(typeof(ScriptTypes))).Select(st =>
				{
					var doc = DocumentationProvider.GetDocumentationFor(st);
                    return new DisplayItem<ScriptTypes>() { Data = st, Name = st.ToString(), IsFilteredOut = false, Description = doc.Description, IconKey = doc.IconKey, Image = doc.Image };
				}).ToList();

			availableScriptTypesView = CollectionViewSource.GetDefaultView(availableScriptTypes);
			// Without filter support the view ignores IsFilteredOut and shows everything.
			if (availableScriptTypesView.CanFilter)
				availableScriptTypesView.Filter = di => !((DisplayItem<ScriptTypes>)di).IsFilteredOut;

			selectedScriptType = null;

			okCommand = new SimpleCommand(DoOk, CanConfirm);
			cancelCommand = new SimpleCommand(DoCancel);

			// No filtering pass runs at construction; every item starts visible until filter text
			// is first entered.
			filterTimer = new DispatcherTimer();
			filterTimer.Interval = TimeSpan.FromMilliseconds(500.0f);
			filterTimer.Tick += HandleFilterTimerTick;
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
				// Restarting on each change delays filtering until 500 ms after the last edit.
				if (filterTimer.IsEnabled)
					filterTimer.Stop();

				filterTimer.Start();

				OnPropertyChanged("FilterText");
			}
		}

		public ICollectionView AvailableScriptTypesView
		{
			get
			{
				return availableScriptTypesView;
			}
		}

        public DisplayItem<ScriptTypes> SelectedScriptType
		{
			get
			{
                return selectedScriptType;
			}
			set
			{
                selectedScriptType = value;
				// Re-queries OK availability so the button enables as soon as something is
				// selected.
				okCommand.NotifyCanExecuteChanged();
				OnPropertyChanged("SelectedScriptType");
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
