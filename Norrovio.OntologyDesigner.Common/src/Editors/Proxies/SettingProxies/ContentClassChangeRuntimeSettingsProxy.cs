/*
 * Settings proxy for editing a ContentClassChange against runtime settings. The constructor passes
 * every argument unchanged to BaseContentClassChangeSettingsProxy. The two GetSettings overrides
 * return the RuntimeSettings of a ContentClass or of a ContentClassChange.
 */
using System;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    class ContentClassChangeRuntimeSettingsProxy : BaseContentClassChangeSettingsProxy
    {
        public ContentClassChangeRuntimeSettingsProxy(IEnumerable<ContentClassInfo> availableClasses, IEnumerable<RelationInfo> relations,
            IEnumerable<PropertyInfo> properties, IEnumerable<ContentClassChange> changes, IEnumerable<EnumerationInfo> enumerations,
            ContentClassChange editedChange, SettingsRepository settingsRepository)
            : base(availableClasses, relations, properties, changes, enumerations, editedChange, settingsRepository)
        {
        }

        protected override global::Norrovio.OntologyDesigner.Specialized.Ontology.Settings GetSettings(ContentClass @class)
        {
            // A null class throws ArgumentNullException before any settings are read; the overload
            // for changes below does the same.
            if (@class == null)
            {
                throw new ArgumentNullException("class");
            }
            // Returning RuntimeSettings rather than Settings is what sets this type apart from
            // ContentClassChangeSettingsProxy.
            return @class.RuntimeSettings;
        }

        protected override global::Norrovio.OntologyDesigner.Specialized.Ontology.Settings GetSettings(ContentClassChange change)
        {
            if (change == null)
            {
                throw new ArgumentNullException("change");
            }
            return change.RuntimeSettings;
        }
    }
}
