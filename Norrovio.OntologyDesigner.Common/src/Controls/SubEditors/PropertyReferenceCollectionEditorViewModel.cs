using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System.Windows.Controls;
using System.Windows.Input;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors {
	/// <summary>
	/// Edits a <see cref="PropertyReferenceProxy"/>.
	/// </summary>
	public class PropertyReferenceCollectionEditorViewModel : INotifyPropertyChanged {
		PropertyReferenceCollectionProxy data;
		PropertyInfo selectedProperty;
		PropertyReferenceProxy selectedReference;

		/// <summary>
		/// Performs the actual work of adding the selected property to the referenced properties.
		/// </summary>
		void DoAddProperty() {
			// Precondition: a property must be selected. The add command has no CanExecute, so
			// running it with nothing selected throws.
			if(selectedProperty == null)
				throw new InvalidOperationException("Internal error: DoAddProperty called when selectedClass is null!");

			// Adding a property that is already referenced does nothing; the match compares each
			// referenced property with the selected one using ==.
			if(data.Any(p => p.ProxiedObject.ReferencedProperty.Value == selectedProperty.Property))
				return;	// Contains already

			PropertyReference pref = new PropertyReference(false);
			pref.ReferencedProperty.Value = selectedProperty.Property;

			// The new reference is wrapped in a proxy before it goes into the edited collection.
			data.Add(new PropertyReferenceProxy(pref));
		}

		/// <summary>
		/// Performs the actual work of removing a property reference.
		/// </summary>
		void DoRemoveProperty() {
			if(selectedReference == null)
				throw new InvalidOperationException("Internal error: DoRemoveProperty called when selectedReference is null!");

			data.Remove(selectedReference);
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

		public PropertyReferenceCollectionEditorViewModel(PropertyReferenceCollectionProxy data) {
			ObjectHelper.CheckNotNull(data, "data");
			this.data = data;

			AddProperty = new SimpleCommand(obj => DoAddProperty());
			RemoveProperty = new SimpleCommand(obj => { if(selectedReference != null) DoRemoveProperty(); });
		}

		public PropertyReferenceCollectionProxy Properties {
			get {
				return data;
			}
		}

		public IEnumerable<PropertyInfo> AvailableProperties {
			get {
				// Read from the collection on every access; nothing is cached here.
				return data.AvailableProperties;
			}
		}

		public PropertyInfo SelectedProperty {
			get {
				return selectedProperty;
			}
			set {
				selectedProperty = value;
				OnPropertyChanged("SelectedProperty");
			}
		}

		public PropertyReferenceProxy SelectedReference {
			get {
				return selectedReference;
			}
			set {
				selectedReference = value;
				OnPropertyChanged("SelectedReference");
			}
		}

		public ICommand AddProperty {
			get;
			private set;
		}

		public ICommand RemoveProperty {
			get;
			private set;
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
