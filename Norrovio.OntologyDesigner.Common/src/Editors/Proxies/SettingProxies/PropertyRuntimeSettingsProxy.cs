/*
 * Settings proxy for property runtime settings that never reports an inherited value. Every
 * setting proxy under it therefore falls back to its own constructor default, or to null for the
 * reference and collection kinds.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    internal class PropertyRuntimeSettingsProxy: SettingsProxy
    {
        protected override bool InternalGetInheritedSetting(BaseSettingProxy sender, ref BaseSetting value)
        {
            // No inheritance source is consulted, whatever the sender's key.
            return false;
        }

        public PropertyRuntimeSettingsProxy(IEnumerable<ContentClassInfo> availableClasses,
            IEnumerable<RelationInfo> relations, IEnumerable<PropertyInfo> properties,
            IEnumerable<EnumerationInfo> enumerations, SettingsRepository settingsRepository) :
                base(availableClasses, relations, properties, enumerations, settingsRepository)
        { }
    }
}
