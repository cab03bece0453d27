/*
 * Lets the designer edit a PropertyGroup's name, type, settings and runtime settings. The
 * constructor checks the argument and reads two settings providers from the dispatcher's settings
 * repository. It builds lists of content classes, relations, properties and enumerations, each
 * with an extra entry made from null. One set of lists is shared by a proxy over the group's
 * Settings and a proxy over its RuntimeSettings. Which settings each proxy offers depends on the
 * group's type, so changing Type re-queries both providers through PropertyGroupTypeChanged.
 */
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Common.Editors;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.Utils.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class PropertyGroupEditorViewModel : BaseViewModel
    {
        private PropertyGroup propertyGroup;
        private SettingsProxy settingsProxy;
        private SettingsProxy runtimeSettingsProxy;
        private PropertyGroupSettingsProvider settingsProvider;
        private PropertyGroupSettingsProvider runtimeSettingsProvider;

        /// <summary>
        /// Refreshes both proxies' AvailableSettings for the current type. It must run after the
        /// new type is stored, because GetInfos reads propertyGroup.Type.Value. A missing provider
        /// gives an empty list rather than a null one.
        /// </summary>
        private void PropertyGroupTypeChanged()
        {
            settingsProxy.AvailableSettings = settingsProvider == null ? new List<BaseSettingInfo>() : settingsProvider.GetInfos(propertyGroup.Type.Value);
            runtimeSettingsProxy.AvailableSettings = runtimeSettingsProvider == null ? new List<BaseSettingInfo>() : runtimeSettingsProvider.GetInfos(propertyGroup.Type.Value);
        }

        public PropertyGroupEditorViewModel(object newPropertyGroup, IEditorDispatcher dispatcher)
            : base(dispatcher)
        {
            // Null is rejected first, then any object that is not a PropertyGroup, each with its
            // own exception.
            ObjectHelper.CheckNotNull(newPropertyGroup, "newPropertyGroup");
            if (!(newPropertyGroup is PropertyGroup))
            {
                throw new ArgumentException("newPropertyGroup");
            }
            this.propertyGroup = newPropertyGroup as PropertyGroup;
            // Either provider may be null; every later use of the two providers checks for that.
            this.settingsProvider = editorDispatcher.GetSettingsRepository().PropertyGroupSettingsProvider;
            this.runtimeSettingsProvider = editorDispatcher.GetSettingsRepository().PropertyGroupRuntimeSettingsProvider;

            // The entry made from null sits alongside the real classes, so a setting can hold no
            // class. After the union the list is ordered with ContentClassInfo.Comparer. The next
            // three lines build the other lists the same way.
            var classes = new ContentClassInfo[] { new ContentClassInfo(null) }.Union(editorDispatcher.GetContentClasses().Select(c => new ContentClassInfo(c))).OrderBy(c => c, ContentClassInfo.Comparer).ToList();
            var relations = new RelationInfo[] { new RelationInfo(null) }.Union(editorDispatcher.GetRelations().Select(r => new RelationInfo(r))).OrderBy(r => r, RelationInfo.Comparer).ToList();
            var properties = new PropertyInfo[] { new PropertyInfo(null) }.Union(editorDispatcher.GetProperties().Select(p => new PropertyInfo(p))).OrderBy(p => p, PropertyInfo.Comparer).ToList();
            var enumerations = new EnumerationInfo[] { new EnumerationInfo(null) }.Union(editorDispatcher.GetEnumerations().Select(e => new EnumerationInfo(e))).OrderBy(e => e, EnumerationInfo.Comparer).ToList();

            // The initializer binds the proxy to the group's own Settings object before its
            // available settings are assigned below.
            this.settingsProxy = new PropertyGroupSettingsProxy(classes, relations, properties, enumerations, editorDispatcher.GetSettingsRepository())
            {
                Settings = this.propertyGroup.Settings
            };
            this.settingsProxy.AvailableSettings = this.settingsProvider == null ? new List<BaseSettingInfo>() : this.settingsProvider.GetInfos(this.propertyGroup.Type.Value);

            // This proxy gets the same four lists but wraps RuntimeSettings and uses the runtime
            // provider.
            this.runtimeSettingsProxy = new PropertyGroupRuntimeSettingsProxy(classes, relations, properties, enumerations, editorDispatcher.GetSettingsRepository())
            {
                Settings = this.propertyGroup.RuntimeSettings
            };
            this.runtimeSettingsProxy.AvailableSettings = this.runtimeSettingsProvider == null ? new List<BaseSettingInfo>() : this.runtimeSettingsProvider.GetInfos(this.propertyGroup.Type.Value);
        }

        public bool CanEdit
        {
            get
            {
                // Editability depends only on the read-only flag of the group's metadata, read as
                // DefinitionMetadata.
                return !((propertyGroup.Metadata as DefinitionMetadata).IsReadOnly);
            }
        }
        public bool ReadOnly
        {
            get
            {
                return !CanEdit;
            }
        }

        public string Name
        {
            get
            {
                return this.propertyGroup.Name.Value;
            }
            set
            {
                // The value is stored, then bindings are notified, then the dispatcher is told so
                // the tree item can show the new name.
                this.propertyGroup.Name.Value = value;
                this.OnPropertyChanged("Name");
                editorDispatcher.NotifyTreeStructureItemChanged(this.propertyGroup);
            }
        }

        public PropertyGroupTypes Type
        {
            get
            {
                return this.propertyGroup.Type.Value;
            }
            set
            {
                // The type is stored before PropertyGroupTypeChanged runs, so the available
                // settings match the new type.
                this.propertyGroup.Type.Value = value;
                this.OnPropertyChanged("Type");
                PropertyGroupTypeChanged();
            }
        }

        public Globalization Globalization
        {
            get
            {
                return this.propertyGroup.Globalization;
            }
        }

        public SettingsProxy Settings
        {
            get
            {
                return this.settingsProxy;
            }
        }

        public SettingsProxy RuntimeSettings
        {
            get
            {
                return this.runtimeSettingsProxy;
            }
        }

        public string Guid
        {
            get
            {
                return this.propertyGroup.Guid.Value.ToString();
            }
        }

        /// <summary>
        /// The underlying PropertyGroup is returned, not the view model. Editors compare it with an
        /// item to find out what they are showing.
        /// </summary>
        public override Norrovio.OntologyDesigner.Base.Ontology.BaseObject EditedObject
        {
            get
            {
                return this.propertyGroup;
            }
        }
    }
}
