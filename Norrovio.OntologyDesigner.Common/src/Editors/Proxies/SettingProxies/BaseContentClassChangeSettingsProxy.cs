/*
 * Resolves inherited setting values for a content-class change that is being edited. Subclasses
 * decide how settings are read from a class or from a change, and InternalGetInheritedSetting
 * combines the two. The lookup first checks the settings of the class the edited change targets.
 * It then walks up the InheritGuid chain. At each read-only ancestor it prefers the settings of
 * that ancestor's pending change in the changes list, and only then reads the ancestor's own
 * settings. The first setting whose key matches the sender's key wins; if the chain ends without a
 * match, nothing is reported as inherited.
 */
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    internal abstract class BaseContentClassChangeSettingsProxy: SettingsProxy
    {
        private readonly ContentClassChange editedChange;
        /// <summary>
        /// Pending changes searched by their ChangedClass; only the first change found for a given
        /// class is consulted.
        /// </summary>
        private readonly IEnumerable<ContentClassChange> changes;

        /// <summary>
        /// Subclasses pick which settings collection of a class or of a change is searched, so one
        /// lookup walk serves several kinds of settings.
        /// </summary>
        protected abstract Settings GetSettings(ContentClass @class);
        protected abstract Settings GetSettings(ContentClassChange change);

        protected override bool InternalGetInheritedSetting(BaseSettingProxy sender, ref BaseSetting value)
        {
            // Podíváme se nejprve do zděděného nastavení upravované verze
            ContentClass baseClass = editedChange.ChangedClass.Value;
            BaseSetting setting = this.GetSettings(baseClass).FirstOrDefault(s => s.Key.Value == sender.Key);
            if (setting != null) {
                value = setting;
                return true;
            }

            // Pokud jsme zde neuspěli a upravovaná verze má nastavenu vlastnost zdediděnou od předchozí verze, projedeme i tyto
            // verze; v nejhorším bychom ale mohli jít ještě hlouběji do stromu děděnosti
            baseClass = baseClass.InheritGuid.Value;
            while (baseClass != null) {
                // A read-only ancestor may have a pending change, whose settings shadow the stored
                // ones. Example: the edited change targets C, C inherits read-only B, and B
                // inherits editable A. The order is C, then B's change, then B, then A.
                if ((baseClass.Metadata as DefinitionMetadata).IsReadOnly) {
                    ContentClassChange inheritedChange = changes.Where(cc => cc.ChangedClass.Value == baseClass).FirstOrDefault();
                    if (inheritedChange != null) {
                        BaseSetting inheritedSetting = this.GetSettings(inheritedChange).FirstOrDefault(s => s.Key.Value == sender.Key);
                        if (inheritedSetting != null) {
                            value = inheritedSetting;
                            return true;
                        }
                    }
                }

                // Reached for every ancestor, and for read-only ones only when their change has no
                // matching key; editable ancestors never consult the change list.
                BaseSetting classBaseSetting = this.GetSettings(baseClass).FirstOrDefault(s => s.Key.Value == sender.Key);
                if (classBaseSetting != null) {
                    value = classBaseSetting;
                    return true;
                }

                // The walk stops once an ancestor has no parent, that is, when InheritGuid.Value
                // is null.
                baseClass = baseClass.InheritGuid.Value;
            }

            return false;
        }

        protected BaseContentClassChangeSettingsProxy(IEnumerable<ContentClassInfo> availableClasses, IEnumerable<RelationInfo> relations,
            IEnumerable<PropertyInfo> properties, IEnumerable<ContentClassChange> changes, IEnumerable<EnumerationInfo> enumerations,
            ContentClassChange editedChange,
            SettingsRepository settingsRepository) : base(availableClasses, relations, properties, enumerations, settingsRepository)
        {
            // Both the edited change and the change list are required, since the lookup
            // dereferences them without null checks.
            ObjectHelper.CheckNotNull(editedChange, "editedClass");
            ObjectHelper.CheckNotNull(changes, "changes");

            this.editedChange = editedChange;
            this.changes = changes;
        }
    }
}
