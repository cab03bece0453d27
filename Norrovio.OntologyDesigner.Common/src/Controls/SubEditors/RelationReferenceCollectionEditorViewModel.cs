using System;
using System.Collections.Generic;
using System.Linq;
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
	public class RelationReferenceCollectionEditorViewModel : INotifyPropertyChanged {
		SimpleCommand addRelationCommand;
		SimpleCommand removeRelationCommand;
		SimpleCommand requestOpenItemCommand;

		RelationReferenceCollectionProxy data;
		RelationInfo selectedRelation;
		RelationReferenceProxy selectedReference;

		/// <summary>
		/// Check command availability.
		/// </summary>
		void RefreshControlStates() {
			// Availability of remove and open depends on SelectedReference, so its setter calls
			// this to make bound controls query CanExecute again.
			addRelationCommand.NotifyCanExecuteChanged();
			removeRelationCommand.NotifyCanExecuteChanged();
			requestOpenItemCommand.NotifyCanExecuteChanged();
		}

		/// <summary>
		/// Performs the actual work of adding the selected Relation to the referenced Relations.
		/// </summary>
		void DoAddRelation() {
			// Precondition: a relation must be selected. The add command has no CanExecute, so
			// running it without one throws.
			if(selectedRelation == null)
				throw new InvalidOperationException("Internal error: DoAddRelation called when selectedRelation is null!");

			// A relation that is already referenced is not added twice; the match compares each
			// referenced relation with the selected one using ==.
			if(data.Any(r => r.ProxiedObject.ReferencedRelation.Value == selectedRelation.Relation))
				return;	// Contains already

			RelationReference reference = new RelationReference(false);
			reference.ReferencedRelation.Value = selectedRelation.Relation;

			data.Add(new RelationReferenceProxy(reference));
		}

		/// <summary>
		/// Performs the actual work of removing a relation reference.
		/// </summary>
		void DoRemoveRelation() {
			if(selectedReference == null)
				throw new InvalidOperationException("Internal error: DoRemoveRelation called when selectedReference is null!");

			data.Remove(selectedReference);
		}

		void DoRequestOpenItem() {
			// With nothing selected this wraps a null relation; the command's CanExecute keeps
			// that case from running through the command.
			RelationInfo ri = new RelationInfo(selectedReference != null ? selectedReference.ProxiedObject.ReferencedRelation.Value : null);
			// Opening is handed to the command supplied by the owning editor; if none is set, or
			// it declines the item, nothing happens.
			if(OpenItemCommand != null) {
				if(OpenItemCommand.CanExecute(ri))
					OpenItemCommand.Execute(ri);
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

		public RelationReferenceCollectionEditorViewModel(RelationReferenceCollectionProxy data) {
			ObjectHelper.CheckNotNull(data, "data");
			this.data = data;

			addRelationCommand = new SimpleCommand(obj => DoAddRelation());
			// Remove and open are available only while a reference is selected.
			removeRelationCommand = new SimpleCommand(obj => DoRemoveRelation(), obj => SelectedReference != null);
			requestOpenItemCommand = new SimpleCommand(obj => DoRequestOpenItem(), obj => SelectedReference != null);
		}

		/// <summary>
		/// Gets the reference collection which is edited by this view model.
		/// </summary>
		public RelationReferenceCollectionProxy Relations {
			get {
				return data;
			}
		}

		/// <summary>
		/// Gets the available relations (that can be added to the collection).
		/// </summary>
		public System.Collections.Generic.IEnumerable<RelationInfo> AvailableRelations {
			get {
				return data.AvailableRelations;
			}
		}

		public RelationInfo SelectedRelation {
			get {
				return selectedRelation;
			}
			set {
				selectedRelation = value;
				OnPropertyChanged("SelectedRelation");
			}
		}

		public RelationReferenceProxy SelectedReference {
			get {
				return selectedReference;
			}
			set {
				selectedReference = value;
				OnPropertyChanged("SelectedReference");
				RefreshControlStates();
			}
		}

		public ICommand AddRelation {
			get {
				return addRelationCommand;
			}
		}

		public ICommand RemoveRelation {
			get {
				return removeRelationCommand;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Set by the owning editor and may stay null.
		/// </summary>
		public ICommand OpenItemCommand { get; set; }

		public ICommand RequestOpenItemCommand {
			get { return requestOpenItemCommand; }
		}
	}
}
