/*
 * Runtime settings proxy for a property group. It reports no inherited settings and otherwise
 * takes all its behavior from SettingsProxy, to which its constructor forwards every argument.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    public class PropertyGroupRuntimeSettingsProxy : SettingsProxy
    {
        /// <summary>
        /// Returns false without touching value, so no setting is ever reported as inherited.
        /// </summary>
        protected override bool InternalGetInheritedSetting(BaseSettingProxy sender, ref BaseSetting value)
        {
            return false;
        }

        public PropertyGroupRuntimeSettingsProxy(IEnumerable<ContentClassInfo> availableClasses, IEnumerable<RelationInfo> relations,
            IEnumerable<PropertyInfo> properties, IEnumerable<EnumerationInfo> enumerations, SettingsRepository settingsRepository)
            : base(availableClasses, relations, properties, enumerations, settingsRepository)
        {
        }
    }
}
