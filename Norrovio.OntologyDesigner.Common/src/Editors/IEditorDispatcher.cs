/*
 * The central service that editors call into. It groups four kinds of member. Tree notifications
 * report a rebuild, or an item that was changed, added, removed, moved, given a new base class or
 * given a new namespace. Queries cover the loaded classes, relations, properties, enumerations,
 * definitions and the settings repository. Factories create new classes, properties and change
 * objects. The rest runs scripts, shows messages and output, and walks back through navigation
 * history.
 */
using System.Collections.Generic;
using System.Windows;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.Editors
{
	public interface IEditorDispatcher
	{
		/// <summary>
		/// The rebuildNeeded flag passes on whether the whole tree must be rebuilt.
		/// </summary>
		void NotifyTreeStructureChanged(bool rebuildNeeded);
		void NotifyTreeStructureItemChanged(BaseObject changedObject);
		void NotifyTreeStructureItemAdded(BaseObject addedObject);
		/// <summary>
		/// This overload also names the parent under which the object was added.
		/// </summary>
		void NotifyTreeStructureItemAdded(BaseObject parent, BaseObject addedObject);
		void NotifyTreeStructureItemRemoved(BaseObject removedObject);
		/// <summary>
		/// Reports that a child of parent moved from oldIndex to newIndex.
		/// </summary>
		void NotifyTreeStructureItemMoved(BaseObject parent, int oldIndex, int newIndex);
		void NotifyTreeStructureBaseClassChanged(ContentClass item, ContentClass newParent);
		void NotifyTreeStructureNamespaceChanged(ContentClass item);
		void OpenItem(BaseObject value);
		IEnumerable<ContentClass> GetContentClasses();
		IEnumerable<ContentClassChange> GetContentClassChanges();
		IEnumerable<Relation> GetRelations();
		IEnumerable<PropertyClass> GetPropertyClasses();
		IEnumerable<Property> GetProperties();
		IEnumerable<Enumeration> GetEnumerations();
		IEnumerable<Definition> GetDefinitions();
		SettingsRepository GetSettingsRepository();
		ContentClass NewContentClass();
		PropertyClass NewPropertyClass();
		Property NewProperty();
		/// <summary>
		/// The change object returned here is the kind of object that DeleteChange later takes.
		/// </summary>
		BaseObject CreateChangeFor(BaseObject obj);
		void DeleteChange(BaseObject change);
		/// <summary>
		/// Creates a property change that ties one property to one content class.
		/// </summary>
		InheritedPropertyChange CreatePropertyChangeFor(Property property, ContentClass contentClass);
		bool ProcessScript(BaseScript script, bool run);
		MessageBoxResult Show(string messageBoxText, string caption = "Ontology Designer", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.Asterisk);
		void OutputString(string message);
		void ShowOutput();
		void HistoryBack();
		IEnumerable<HistoryEntry> History { get; }
		string GeneratePropertyPositions(ContentClass contentClass);
	}
}
