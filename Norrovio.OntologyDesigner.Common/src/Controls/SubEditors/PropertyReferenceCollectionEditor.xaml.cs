using System.Windows;
using System.ComponentModel;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System.Windows.Controls;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors {
	/// <summary>
	/// Edits a <see cref="PropertyReferenceProxy"/>.
	/// </summary>
	public partial class PropertyReferenceCollectionEditor : UserControl, INotifyPropertyChanged {

		PropertyReferenceCollectionEditorViewModel model;

		public PropertyReferenceCollectionEditor() {
			// Model stays null until Data is set to a non-null collection.
			model = null;
			InitializeComponent();
		}

		/// <summary>
		/// Identifies the <see cref="Data"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataProperty =
			DependencyProperty.Register("Data", typeof(Editors.Proxies.PropertyReferenceCollectionProxy), typeof(PropertyReferenceCollectionEditor), new PropertyMetadata(null, DataPropertyChanged));

		/// <summary>
		/// Gets or sets the edited collection of property references.
		/// </summary>
		public Editors.Proxies.PropertyReferenceCollectionProxy Data {
			get { return (Editors.Proxies.PropertyReferenceCollectionProxy)GetValue(DataProperty); }
			set { SetValue(DataProperty, value); }
		}

		/// <summary>
		/// Handles changes to the Data property.
		/// </summary>
		/// <param name="d"></param>
		/// <param name="e"></param>
		static void DataPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			// The static callback forwards to the instance whose Data changed; other types are
			// ignored.
			if(d is PropertyReferenceCollectionEditor)
				(d as PropertyReferenceCollectionEditor).DataChanged();
		}

		/// <summary>
		/// Called when <see cref="Data"/> is changed.
		/// </summary>
		void DataChanged() {
			if(Data != null) {
				// A fresh view model per Data value, so both selections start empty again.
				model =
					new PropertyReferenceCollectionEditorViewModel(Data);
			}
			else {
				model = null;
			}
			// Model is not a dependency property, so bindings pick up the new view model only
			// through this event.
			OnPropertyChanged("Model");
		}

		public PropertyReferenceCollectionEditorViewModel Model {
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
