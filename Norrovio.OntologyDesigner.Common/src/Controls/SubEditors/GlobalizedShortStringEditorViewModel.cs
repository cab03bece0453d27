using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;
using System.ComponentModel;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors {
	/// <summary>
	/// Edits a <see cref="GlobalizedShortStringsProxy"/>.
	/// </summary>
	public class GlobalizedShortStringEditorViewModel : INotifyPropertyChanged {
		GlobalizedShortStringsProxy strings;

		GlobalizedShortStringProxy selectedString;

		/// <summary>
		/// Performs the actual work of removing a string from the edited string Strings.
		/// </summary>
		/// <param name="lang">The string that is to be removed.</param>
		void DoRemoveString(GlobalizedShortStringProxy lang) {
			ObjectHelper.CheckNotNull(lang, "lang");
			strings.Remove(lang);
		}

		/// <summary>
		/// Performs the actual work of adding a string to the edited string Strings.
		/// </summary>
		void DoAddString() {
			GlobalizedShortStringProxy s = new GlobalizedShortStringProxy();
			strings.Add(s);
			// The new, empty entry becomes the selection so it can be edited at once; the
			// SelectedString setter raises the notification.
			SelectedString = s;
		}

		/// <summary>
		/// Performs the actual work of changing a property and firing the corresponding notification event.
		/// </summary>
		/// <param name="name">Optional parameter that is the name of the property.</param>
		protected void OnPropertyChanged(string name) {
			if(PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
			}
		}

		public GlobalizedShortStringEditorViewModel(GlobalizedShortStringsProxy strings) {
			ObjectHelper.CheckNotNull(strings, "strings");
			// The collection is kept by reference, so adds and removes made here change the
			// caller's collection directly.
			this.strings = strings;
			selectedString = null;

			AddStringCommand = new SimpleCommand(obj => DoAddString());
			// The selection is read when the command runs, not when it is created, and may be null
			// at that point; nothing is removed when it is null.
			RemoveStringCommand = new SimpleCommand(obj => {
				if(selectedString != null) {
					DoRemoveString(selectedString);
				}
			});
		}

		/// <summary>
		/// Gets the edited globalized string.
		/// </summary>
		public GlobalizedShortStringsProxy Strings {
			get {
				return strings;
			}
		}

		/// <summary>
		/// Gets or sets the string from <see cref="Strings"/> that is currently selected.
		/// </summary>
		public GlobalizedShortStringProxy SelectedString {
			get {
				return selectedString;
			}
			set {
				// There is no equality check: assigning the current value again still raises the
				// notification.
				selectedString = value;
				OnPropertyChanged("SelectedString");
			}
		}

		/// <summary>
		/// Gets the command used for adding strings.
		/// </summary>
		public ICommand AddStringCommand {
			get;
			private set;
		}

		/// <summary>
		/// Gets the command used for removing strings.
		/// </summary>
		public ICommand RemoveStringCommand {
			get;
			private set;
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
