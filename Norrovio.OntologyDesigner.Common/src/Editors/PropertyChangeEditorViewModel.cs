/*
 * Backs the editor for a property change (a BasePropertyChange), exposing the changed property's
 * values and three proxies over its data values, settings and runtime settings. The constructor
 * pulls every lookup it needs from the editor dispatcher: native property classes for the data
 * values proxy, and content classes, relations, properties and enumerations for both settings
 * proxies. The settings available to each proxy come from a settings provider keyed by the
 * property class guid, or an empty list when that provider is null. The change's concrete type
 * picks the title and description text. The ReturnToClass command opens the class that owns the
 * changed property through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class PropertyChangeEditorViewModel : BaseChangeViewModel
    {
        #region Member fields

        /// <summary>
        /// The edited change; every exposed property reads through it, mostly via its
        /// ChangedProperty.
        /// </summary>
        private BasePropertyChange change;
        private DataValuesProxy dataValuesProxy;
        private SettingsProxy settingsProxy;
        private SettingsProxy runtimeSettingsProxy;
        private PropertySettingsProvider settingsProvider;
        private PropertySettingsProvider runtimeSettingsProvider;

        #endregion

        #region Constructors

        public PropertyChangeEditorViewModel(object item, IEditorDispatcher dispatcher)
            : base(item as BasePropertyChange, (item as BasePropertyChange).ChangedProperty.Value, dispatcher)
        {
            if (!(item is BasePropertyChange))
                throw new ArgumentException("item");

            change = item as BasePropertyChange;

            // Only property classes whose metadata, read as DefinitionMetadata, reports IsNative
            // are handed to the data values proxy.
            var propertyClasses = editorDispatcher.GetPropertyClasses()
                .Where(pc => (pc.Metadata as DefinitionMetadata).IsNative)
                .ToList();

            // Wraps the changed property's own DataValues collection, together with its code name
            // and property class guid.
            dataValuesProxy = new DataValuesProxy(propertyClasses,
                change.ChangedProperty.Value.DataValues,
                change.ChangedProperty.Value.CodeName.Value,
                change.ChangedProperty.Value.PropertyClassGuid.Value);
            // Either provider may be null; the AvailableSettings initializers below turn a null
            // provider into an empty list.
            settingsProvider = editorDispatcher.GetSettingsRepository().PropertySettingsProvider;
            runtimeSettingsProvider = editorDispatcher.GetSettingsRepository().PropertyRuntimeSettingsProvider;

            // Union puts an entry built from null in front of the dispatcher's items and drops
            // duplicates by default equality. OrderBy with the type's own Comparer then sorts the
            // list, so where the null entry ends up depends on that comparer. The next three lists
            // follow the same pattern.
            var contentClasses = new ContentClassInfo[] {new ContentClassInfo(null)}
                .Union(editorDispatcher.GetContentClasses().Select(c => new ContentClassInfo(c)))
                .OrderBy(c => c, ContentClassInfo.Comparer)
                .ToList();

            var relations = new RelationInfo[]{new RelationInfo(null)}
                .Union(editorDispatcher.GetRelations().Select(r => new RelationInfo(r)))
                .OrderBy((r) => r, RelationInfo.Comparer)
                .ToList();

            var properties = new PropertyInfo[] { new PropertyInfo(null) }
                .Union(editorDispatcher.GetProperties().Select(p => new PropertyInfo(p)))
                .OrderBy(p => p, PropertyInfo.Comparer)
                .ToList();

            var enumerations = new EnumerationInfo[] { new EnumerationInfo(null) }
                .Union(editorDispatcher.GetEnumerations().Select(e => new EnumerationInfo(e)))
                .OrderBy(e => e, EnumerationInfo.Comparer)
                .ToList();

            // Both proxies share the same four lookup lists and the same repository. They differ
            // only in the settings collection they edit (Settings here, RuntimeSettings below) and
            // in which provider supplies their available settings.
            settingsProxy = new PropertyChangeSettingsProxy(
                contentClasses,
                relations,
                properties,
                enumerations,
                change,
                editorDispatcher.GetSettingsRepository())
            {
                Settings = change.Settings,
                AvailableSettings = settingsProvider == null
                    ? new List<BaseSettingInfo>()
                    : settingsProvider.GetInfos(change.ChangedProperty.Value.PropertyClassGuid.Value.Guid.Value)
            };

            runtimeSettingsProxy = new PropertyChangeRuntimeSettingsProxy(
                contentClasses,
                relations,
                properties,
                enumerations,
                change,
                editorDispatcher.GetSettingsRepository())
            {
                Settings = change.RuntimeSettings,
                AvailableSettings = runtimeSettingsProvider == null
                    ? new List<BaseSettingInfo>()
                    : runtimeSettingsProvider.GetInfos(change.ChangedProperty.Value.PropertyClassGuid.Value.Guid.Value)
            };

            // A change of any other BasePropertyChange type leaves ChangeTitle and
            // ChangeDescription null.
            if (change is PropertyChange)
            {
                ChangeTitle = "Changed object";
                ChangeDescription = "This item is changed. You may revert all modifications by removing the change.";
            }
            else if (change is InheritedPropertyChange)
            {
                ChangeTitle = "Changed inherited property";
                ChangeDescription = "This is a change for inherited property. You may revert all modifications by removing the change.";
            }

            // The command parameter is ignored.
            ReturnToClass = new SimpleCommand((obj) => DoReturnToClass());
        }

        #endregion

        #region Action methods

        /// <summary>
        /// Returns null when the changed property has no parent class; both callers handle that
        /// case.
        /// </summary>
        private ContentClass GetContentClass()
        {
            return change.ChangedProperty.Value.GetParentClass();
        }

        /// <summary>
        /// Opens the owning class in its editor, and throws InvalidOperationException when there is
        /// none.
        /// </summary>
        private void DoReturnToClass()
        {
            var owner = GetContentClass();
            if (owner != null)
                editorDispatcher.OpenItem(owner);
            else
                throw new InvalidOperationException("Internal error: edited property is not attached to any class!");
        }

        #endregion

        #region Exposed properties

        public string CodeName { get { return change.ChangedProperty.Value.CodeName.Value; } }

        /// <summary>
        /// Null when the changed property is not attached to a class.
        /// </summary>
        public string ClassName
        {
            get
            {
                var owner = GetContentClass();
                return (owner != null ? owner.ClassName.Value : null);
            }
        }

        /// <summary>
        /// A new PropertyClassInfo is built on every read.
        /// </summary>
        public PropertyClassInfo PropertyClassGuid { get { return new PropertyClassInfo(change.ChangedProperty.Value.PropertyClassGuid.Value); } }

        public bool LoadByDefault { get { return change.ChangedProperty.Value.LoadByDefault.Value; } }

        public DataValuesProxy DataValues { get { return dataValuesProxy; } }

        public SettingsProxy Settings { get { return settingsProxy; } }

        public SettingsProxy RuntimeSettings { get { return runtimeSettingsProxy; } }

        public Globalization Globalization { get { return change.Globalization; } }

        public System.Windows.Input.ICommand ReturnToClass { get; private set; }

        /// <summary>
        /// The key is recomputed from the changed property on every read.
        /// </summary>
        public string Icon { get { return ImageUtils.GeneratePropertyIconKey(change.ChangedProperty.Value); } }

        public string Guid { get { return change.ChangedProperty.Value.Guid.Value.ToString(); } }

        /// <summary>
        /// Returns the change itself, not the changed property, so editor matching compares against
        /// the change object.
        /// </summary>
        public override BaseObject EditedObject { get { return change; } }
                
        public string ChangeTitle { get; private set; }

        public string ChangeDescription { get; private set; }

        #endregion
    }
}
