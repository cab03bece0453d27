/*
 * Resolves inherited setting values for an existing content class that is being edited, using the
 * same ancestor walk as the change-based variant. The walk starts at the edited class's parent
 * rather than at the class itself, so the edited class's own settings never count as inherited. At
 * read-only ancestors, a pending change for that ancestor in the changes list is searched before
 * the ancestor's stored settings. The first key match wins, and false means no ancestor defines
 * the key.
 */
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    public abstract class BaseContentClassSettingsProxy: SettingsProxy
    {
        private readonly ContentClass editedClass;
        /// <summary>
        /// Searched only for read-only ancestors; the first change whose ChangedClass is that
        /// ancestor is used.
        /// </summary>
        private readonly IEnumerable<ContentClassChange> changes;

        protected abstract Settings GetSettings(ContentClass @class);
        protected abstract Settings GetSettings(ContentClassChange change);

        protected override bool InternalGetInheritedSetting(BaseSettingProxy sender, ref BaseSetting value)
        {
            // Podíváme se nejprve na dědičnornosti

            ContentClass baseClass = editedClass.InheritGuid.Value;
            // Example: the edited class D inherits C, which inherits nothing. Only C is searched,
            // through C's change first if C is read-only. The result is false if neither holds the
            // key.
            while (baseClass != null) {
                if ((baseClass.Metadata as DefinitionMetadata).IsReadOnly) {
                    ContentClassChange change = changes.FirstOrDefault(cc => cc.ChangedClass.Value == baseClass);
                    if (change != null) {
                        BaseSetting setting = this.GetSettings(change).FirstOrDefault(s => s.Key.Value == sender.Key);
                        if (setting != null) {
                            value = setting;
                            return true;
                        }
                    }
                }

                // Editable ancestors go straight to their stored settings, and read-only ones get
                // here when their change lacks the key.
                BaseSetting classSetting = this.GetSettings(baseClass).FirstOrDefault(s => s.Key.Value == sender.Key);
                if (classSetting != null) {
                    value = classSetting;
                    return true;
                }

                baseClass = baseClass.InheritGuid.Value;
            }

            return false;
        }

        protected BaseContentClassSettingsProxy(IEnumerable<ContentClassInfo> availableClasses, IEnumerable<RelationInfo> relations,
            IEnumerable<PropertyInfo> properties, IEnumerable<ContentClassChange> changes, IEnumerable<EnumerationInfo> enumerations,
            ContentClass editedClass,
            SettingsRepository settingsRepository) : base(availableClasses, relations, properties, enumerations, settingsRepository)
        {
            ObjectHelper.CheckNotNull(editedClass, "editedClass");
            ObjectHelper.CheckNotNull(changes, "changes");

            this.editedClass = editedClass;
            this.changes = changes;
        }
    }
}
