using System.Windows;
using System.ComponentModel;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors {
	/// <summary>
	/// Edits a <see cref="Editors.Proxies.GlobalizedShortStringsProxy"/>.
	/// </summary>
	public partial class GlobalizedShortStringEditor : UserControl, INotifyPropertyChanged {
		GlobalizedShortStringEditorViewModel model;

		/// <summary>
		/// Performs the actual work of changing a property and firing the corresponding notification event.
		/// </summary>
		/// <param name="name">Optional parameter that is the name of the property.</param>
		protected void OnPropertyChanged(string name) {
			if(PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
			}
		}

		public GlobalizedShortStringEditor() {
			InitializeComponent();
		}

		/// <summary>
		/// Identifies the <see cref="Strings"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StringsProperty =
			DependencyProperty.Register("Strings", typeof(Editors.Proxies.GlobalizedShortStringsProxy), typeof(GlobalizedShortStringEditor), new PropertyMetadata(null, StringsPropertyChanged));

		/// <summary>
		/// Gets or sets the globalized string.
		/// </summary>
		public Editors.Proxies.GlobalizedShortStringsProxy Strings {
			get { return (Editors.Proxies.GlobalizedShortStringsProxy)GetValue(StringsProperty); }
			set { SetValue(StringsProperty, value); }
		}

		/// <summary>
		/// Handles changes to the Strings property.
		/// </summary>
		/// <param name="d"></param>
		/// <param name="e"></param>
		static void StringsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			// The static callback forwards to the instance whose Strings changed; other types are
			// ignored.
			if(d is GlobalizedShortStringEditor)
				(d as GlobalizedShortStringEditor).StringsChanged();
		}

		/// <summary>
		/// Called when <see cref="Strings"/> is changed.
		/// </summary>
		void StringsChanged() {
			if(Strings == null) {
				model = null;
			}
			else {
				// One view model per Strings value, starting with no selection. A null value
				// leaves Model null.
				model = new GlobalizedShortStringEditorViewModel(Strings);
			}
			// Model is not a dependency property, so this event is the only way bindings learn of
			// the replacement.
			OnPropertyChanged("Model");
		}

		public GlobalizedShortStringEditorViewModel Model {
			get {
				return model;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
