using System.Windows;
using System.ComponentModel;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors {
	/// <summary>
	/// Edits a <see cref="GlobalizedKeyValuesProxy"/>.
	/// </summary>
	public partial class GlobalizedKeyValuesEditor : UserControl, INotifyPropertyChanged {

		GlobalizedKeyValuesEditorViewModel model;

		public GlobalizedKeyValuesEditor() {
			model = null;
			InitializeComponent();
		}

		/// <summary>
		/// Identifies the <see cref="Data"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataProperty =
			DependencyProperty.Register("Data", typeof(Editors.Proxies.GlobalizedKeyValuesProxy), typeof(GlobalizedKeyValuesEditor), new PropertyMetadata(null, DataPropertyChanged));

		/// <summary>
		/// Gets or sets the globalized string.
		/// </summary>
		public Editors.Proxies.GlobalizedKeyValuesProxy Data {
			get { return (Editors.Proxies.GlobalizedKeyValuesProxy)GetValue(DataProperty); }
			set { SetValue(DataProperty, value); }
		}

		/// <summary>
		/// Handles changes to the Data property.
		/// </summary>
		/// <param name="d"></param>
		/// <param name="e"></param>
		static void DataPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			// The callback is static and shared by every instance, so it forwards to the instance
			// whose Data changed and ignores any other type.
			if(d is GlobalizedKeyValuesEditor)
				(d as GlobalizedKeyValuesEditor).DataChanged();
		}

		/// <summary>
		/// Called when <see cref="Data"/> is changed.
		/// </summary>
		void DataChanged() {
			if(Data != null) {
				// Every new Data value gets a fresh view model, so state held by the previous one
				// is dropped. A null Data leaves Model null.
				model =
					new GlobalizedKeyValuesEditorViewModel(Data);
			}
			else {
				model = null;
			}
			// Model is a plain property, so bindings only see the replacement through this
			// notification.
			OnPropertyChanged("Model");
		}

		public GlobalizedKeyValuesEditorViewModel Model {
			get {
				return model;
			}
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

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
