using System.Windows;
using System.ComponentModel;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System.Windows.Input;
using Norrovio.Utils.Wpf;
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors {
	/// <summary>
	/// Edits a <see cref="RelationReferenceProxy"/>.
	/// </summary>
	public partial class RelationReferenceCollectionEditor : System.Windows.Controls.UserControl, INotifyPropertyChanged {
		RelationReferenceCollectionEditorViewModel model;

		/// <summary>
		/// Performs the actual work of changing a property and firing the corresponding notification event.
		/// </summary>
		/// <param name="name">Optional parameter that is the name of the property.</param>
		protected void OnPropertyChanged(string name) {
			if(PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
			}
		}

		public RelationReferenceCollectionEditor() {
			model = null;
			InitializeComponent();
		}

		/// <summary>
		/// Identifies the <see cref="Data"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataProperty =
			DependencyProperty.Register("Data", typeof(RelationReferenceCollectionProxy), typeof(RelationReferenceCollectionEditor), new PropertyMetadata(null, DataPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="OpenItemCommand"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OpenItemCommandProperty =
			DependencyProperty.Register("OpenItemCommand", typeof(ICommand), typeof(RelationReferenceCollectionEditor), new PropertyMetadata(null, OpenItemCommandPropertyChanged));

		/// <summary>
		/// Gets or sets the edited collection of relation references.
		/// </summary>
		public RelationReferenceCollectionProxy Data {
			get { return (RelationReferenceCollectionProxy)GetValue(DataProperty); }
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
			if(d is RelationReferenceCollectionEditor)
				(d as RelationReferenceCollectionEditor).DataChanged();
		}

		/// <summary>
		/// Called when <see cref="Data"/> is changed.
		/// </summary>
		void DataChanged() {
			if(Data != null) {
				model =
					new RelationReferenceCollectionEditorViewModel(Data);
				// A new view model starts without an open command, so the current one is copied
				// in. OpenItemCommandChanged handles a command set later, so Data and
				// OpenItemCommand may be set in either order.
				model.OpenItemCommand = OpenItemCommand;
			}
			else {
				model = null;
			}
			// Model is not a dependency property, so this event is what lets bindings see the new
			// view model.
			OnPropertyChanged("Model");
		}

		/// <summary>
		/// Gets or sets the command used for opening items.
		/// </summary>
		public ICommand OpenItemCommand {
			get { return (ICommand)GetValue(OpenItemCommandProperty); }
			set { SetValue(OpenItemCommandProperty, value); }
		}

		/// <summary>
		/// Handles changes to the OpenItemCommand property.
		/// </summary>
		/// <param name="d"></param>
		/// <param name="e"></param>
		static void OpenItemCommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			if(d is RelationReferenceCollectionEditor)
				(d as RelationReferenceCollectionEditor).OpenItemCommandChanged();
		}

		/// <summary>
		/// Called when <see cref="OpenItemCommand"/> is changed.
		/// </summary>
		void OpenItemCommandChanged() {
			// Before Data is set there is no model; the command is picked up when DataChanged
			// builds one.
			if(model != null) {
				model.OpenItemCommand = OpenItemCommand;
			}
		}

		public RelationReferenceCollectionEditorViewModel Model {
			get {
				return model;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
