/*
 * Settings proxy for editing a ContentClass directly, aimed at runtime settings. It forwards all
 * its arguments, including the edited class, to BaseContentClassSettingsProxy. Both of its
 * GetSettings overrides return RuntimeSettings, one for a class and one for a change.
 */
using System;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    class ContentClassRuntimeSettingsProxy : BaseContentClassSettingsProxy
    {
        public ContentClassRuntimeSettingsProxy(IEnumerable<ContentClassInfo> availableClasses, IEnumerable<RelationInfo> relations,
            IEnumerable<PropertyInfo> properties, IEnumerable<ContentClassChange> changes, IEnumerable<EnumerationInfo> enumerations,
            ContentClass editedClass, SettingsRepository settingsRepository)
            : base(availableClasses, relations, properties, changes, enumerations, editedClass, settingsRepository)
        {
        }

        protected override global::Norrovio.OntologyDesigner.Specialized.Ontology.Settings GetSettings(ContentClass @class)
        {
            // Each overload throws ArgumentNullException for a null argument instead of returning
            // null.
            if (@class == null)
            {
                throw new ArgumentNullException("class");
            }
            return @class.RuntimeSettings;
        }

        protected override global::Norrovio.OntologyDesigner.Specialized.Ontology.Settings GetSettings(ContentClassChange change)
        {
            if (change == null)
            {
                throw new ArgumentNullException("change");
            }
            // The change overload also returns RuntimeSettings, which keeps both lookups on the
            // same settings set.
            return change.RuntimeSettings;
        }
    }
}
