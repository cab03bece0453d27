/*
 * Counterpart of the runtime variant for a property change. Construction is forwarded unchanged to
 * BasePropertyChangeSettingsProxy, and GetSettings returns a Property's ordinary Settings instead
 * of its RuntimeSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.DataValues;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    class PropertyChangeSettingsProxy : BasePropertyChangeSettingsProxy
    {
        public PropertyChangeSettingsProxy(IEnumerable<ContentClassInfo> availableClasses, IEnumerable<RelationInfo> relations,
            IEnumerable<PropertyInfo> properties, IEnumerable<EnumerationInfo> enumerations,
            BasePropertyChange editedChange, SettingsRepository settingsRepository)
            : base(availableClasses, relations, properties, enumerations, editedChange, settingsRepository)
        {

        }

        protected override Settings GetSettings(Property property)
        {
            // Null is rejected with ArgumentNullException before the property's Settings is read.
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            return property.Settings;
        }
    }
}
