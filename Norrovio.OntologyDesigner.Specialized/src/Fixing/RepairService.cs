/*
 * Repairs an ontology Definition in place and collects warnings about what it did or could not do.
 * Fix runs six passes in a fixed order, ORs their "changed" flags together and gives each pass one
 * logging delegate that appends a warning Issue to a shared list. The first three passes prune
 * settings and data values against what the settings and data value repositories report as valid.
 * Change records pointing at missing objects are removed only when the ask callback agrees, while
 * inherited property changes not found among the inherited properties are always removed. Invalid
 * values are only reported, yet reporting them still sets the flag.
 */
namespace Norrovio.OntologyDesigner.Specialized.Fixing
{
    using Base.Ontology;
    using Base.Verifier;
    using DataValues;
    using Ontology;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Utils;
    using Norrovio.Utils.Helpers;
    using ObjectHelper = Norrovio.OntologyDesigner.Specialized.Utils.ObjectHelper;
    using Settings = Norrovio.OntologyDesigner.Specialized.Settings;

    public static class RepairService
    {
        #region Helpers
        /// <summary>
        /// Helper method to find out if class is derived from the type
        /// </summary>
        private static bool IsSubclassOfRawGeneric(Type generic, Type toCheck)
        {
            // Walks up the base type chain and stops at object or null. For a class deriving from
            // BaseReferenceValue<X>, the class itself does not match, and its base
            // BaseReferenceValue<X> maps to BaseReferenceValue<> and matches.
            while (toCheck != null && toCheck != typeof(object))
            {
                // An open generic such as typeof(BaseReferenceValue<>) never equals a closed type,
                // so closed generics are reduced to their definition before comparing.
                Type cur = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
                if (generic == cur)
                {
                    return true;
                }
                toCheck = toCheck.BaseType;
            }
            return false;
        }
        #endregion

        #region Fix methods
        /// <summary>
        /// Removes all invalid settings and data values
        /// </summary>
        private static bool FixProperties(Definition definition, Action<BaseObject, string> logAction, Settings.SettingsRepository settingsRepository)
        {
            // Only properties declared directly on each content class are collected, and the list
            // is materialized before the loop.
            List<Property> properties = definition.ContentClasses.SelectMany(c => c.Properties).ToList();

            bool changed = false;

            foreach (Property property in properties)
            {
                List<DataValueRequirement> dataValueRequirements;
                IEnumerable<Settings.BaseSettingInfo> settings;
                // A property with no property class has no repository lookup key, so its data
                // values and settings are checked against empty requirement and setting lists.
                if (property.PropertyClassGuid.Value == null)
                {
                    dataValueRequirements = new List<DataValueRequirement>();
                    settings = new List<Settings.BaseSettingInfo>();
                }
                else
                {
                    dataValueRequirements = DataValueRepository.GetRequirements(property.PropertyClassGuid.Value, property.CodeName.Value);
                    settings = settingsRepository.PropertySettingsProvider.GetInfos(property.PropertyClassGuid.Value.Guid.Value);
                }

                // The non-short-circuit |= makes both fix calls run for every property, whatever
                // the earlier result.
                changed |= DataValueRepository.FixDataValues(property.DataValues, dataValueRequirements, logAction);
                changed |= settingsRepository.FixSettings(property.Settings, settings, logAction);
            }
            return changed;
        }

        /// <summary>
        /// Removes all invalid settings
        /// </summary>
        private static bool FixPropertyGroups(Definition definition, Action<BaseObject, string> logAction, Settings.SettingsRepository settingsRepository)
        {
            bool changed = false;

            foreach (PropertyGroup propertyGroup in definition.PropertyGroups)
            {
                // Valid settings for a group are looked up by the group's Type value.
                IEnumerable<Settings.BaseSettingInfo> settings = settingsRepository.PropertyGroupSettingsProvider.GetInfos(propertyGroup.Type.Value);
                changed |= settingsRepository.FixSettings(propertyGroup.Settings, settings, logAction);
            }
            return changed;
        }

        /// <summary>
        /// Removes all invalid settings
        /// </summary>
        private static bool FixContentClasses(Definition definition, Action<BaseObject, string> logAction, Settings.SettingsRepository settingsRepository)
        {
            bool changed = false;

            foreach (ContentClass contentClass in definition.ContentClasses)
            {
                // Valid settings for a class are looked up by its ClassType value.
                IEnumerable<Settings.BaseSettingInfo> settings = settingsRepository.ContentClassSettingsProvider.GetInfos(contentClass.ClassType.Value);
                changed |= settingsRepository.FixSettings(contentClass.Settings, settings, logAction);
            }
            return changed;
        }


        /// <summary>
        /// Removes all not valid entitites from changes
        /// </summary>
        private static bool FixChanges(Definition definition, Action<BaseObject, string> logAction, Func<string, bool> ask)
        {
            // Adds up six kinds of dangling references: class changes, their property changes,
            // enumeration changes, their value changes, relation changes and inherited property
            // changes. The user is asked only when the total is above zero. If the user declines,
            // nothing is removed and false is returned.
            if (definition.ContentClassChanges.Where(c => c.ChangedClass.Value == null).Count() +
                definition.ContentClassChanges
                .SelectMany(c => c.PropertyChanges)
                .Where(pc => pc.ChangedProperty.Value == null).Count() +
                definition.EnumerationChanges.Where(e => e.ChangedEnumeration.Value == null).Count() +
                definition.EnumerationChanges
                .SelectMany(ec => ec.ValueChanges)
                .Where(vc => vc.ChangedEnumerationValue.Value == null).Count() +
                definition.RelationChanges.Where(r => r.ChangedRelation.Value == null).Count() +
                definition.ContentClasses
                .SelectMany(c => c.InheritedPropertyChanges)
                .Where(c => c.ChangedProperty.Value == null).Count() > 0)
            {

                if (ask("Definition contains changes, which does not point to valid objects. Do you want to remove them automatically?"))
                {
                    // Nested property changes are pruned first, even inside class changes that are
                    // removed next, so each dangling nested entry gets its own log message. Each
                    // Where is copied with ToList before Remove so the enumerated collection is
                    // not modified during the loop.
                    foreach (ContentClassChange contentClassChange in definition.ContentClassChanges)
                    {
                        foreach (PropertyChange propertyChange in contentClassChange.PropertyChanges.Where(p => p.ChangedProperty.Value == null).ToList())
                        {
                            logAction(null, "Removed property change pointing to non-existing property");
                            contentClassChange.PropertyChanges.Remove(propertyChange);
                        }
                    }

                    foreach (ContentClass contentClass in definition.ContentClasses)
                    {
                        foreach (InheritedPropertyChange inheritedPropertyChange in contentClass.InheritedPropertyChanges.Where(cl => cl.ChangedProperty.Value == null).ToList())
                        {
                            logAction(null, "Removed inherited property change pointing to non-existing property");
                            contentClass.InheritedPropertyChanges.Remove(inheritedPropertyChange);
                        }
                    }

                    // Parent class changes whose class is missing are removed only after their
                    // nested entries have been handled.
                    foreach (ContentClassChange contentClassChange in definition.ContentClassChanges.Where(c => c.ChangedClass.Value == null).ToList())
                    {
                        logAction(null, "Removed content class change pointing to non-existing class");
                        definition.ContentClassChanges.Remove(contentClassChange);
                    }

                    foreach (EnumerationChange enumerationChange in definition.EnumerationChanges)
                    {
                        foreach (EnumerationValueChange enumerationValueChange in enumerationChange.ValueChanges.Where(v => v.ChangedEnumerationValue.Value == null).ToList())
                        {
                            logAction(null, "Removed enumeration value change pointing to non-existing value");
                            enumerationChange.ValueChanges.Remove(enumerationValueChange);
                        }
                    }

                    // Enumeration changes follow the same order, with value changes pruned before
                    // their parent changes are removed.
                    foreach (EnumerationChange enumerationChange in definition.EnumerationChanges.Where(e => e.ChangedEnumeration.Value == null).ToList())
                    {
                        logAction(null, "Removed enumeration change pointing to non-existing enumeration");
                        definition.EnumerationChanges.Remove(enumerationChange);
                    }

                    foreach (RelationChange relationChange in definition.RelationChanges.Where(r => r.ChangedRelation.Value == null).ToList())
                    {
                        logAction(null, "Removed relation change pointing to non-existing relation");
                        definition.RelationChanges.Remove(relationChange);
                    }

                    // Reached only after approval, when the count above shows something was
                    // removed.
                    return true;
                }
            }
            return false;
        }

        private static bool FixReferences(Definition definition, Action<BaseObject, string> logAction)
        {
            return RecursiveCheckReferences(definition, logAction);
        }

        private static bool FixInvalidInheritedProperties(Definition definition, Action<BaseObject, string> logAction)
        {
            bool changed = false;
            foreach (ContentClass contentClass in definition.ContentClasses)
            {
                // The three lambdas pass each class through, stop at null and step via
                // InheritGuid.Value. Except then drops the class itself, so the resulting list
                // holds the properties that inherited property changes on this class may target.
                List<Property> properties = ObjectHelper.For<ContentClass, ContentClass>(contentClass, c =>
                {
                    return c;
                }, c =>
                {
                    return c != null;
                }, c =>
                {
                    return c.InheritGuid.Value;
                }).Except(new ContentClass[] { contentClass }).SelectMany(c => c.Properties).ToList();

                // A change whose property is null also fails Contains and is removed here. This
                // happens even when the user declined removal in FixChanges, and such an entry is
                // removed without a log message because of the null check below.
                foreach (InheritedPropertyChange inheritedPropertyChange in contentClass.InheritedPropertyChanges.Where(ip => !properties.Contains(ip.ChangedProperty.Value)).ToList())
                {
                    if (inheritedPropertyChange.ChangedProperty.Value != null)
                    {
                        logAction(null, StringHelper.FillWith("Removed inherited property change {0} from class {1}, because none of base classes contains it.", 
                            inheritedPropertyChange.ChangedProperty.Value.CodeName.Value,
                            contentClass.ClassName.Value));
                    }
                    contentClass.InheritedPropertyChanges.Remove(inheritedPropertyChange);
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// Recursively logs all invalid items and values
        /// </summary>
        private static bool RecursiveCheckReferences(BaseValueItemContainer obj, Action<BaseObject, string> logAction)
        {
            bool changed = false;
            // Values are never modified here. Each invalid value is logged, with reference values
            // detected through their generic base type and given a separate message.
            foreach (BaseValue value in obj.Values)
            {
                if (!value.Valid)
                {
                    if (IsSubclassOfRawGeneric(typeof(BaseReferenceValue<>), value.GetType()))
                    {
                        changed = true;
                        logAction(value, StringHelper.FillWith("Value {0} points to non-existing object! (must resolve manually)", value.FriendlyName));
                    }
                    else
                    {
                        changed = true;
                        logAction(value, StringHelper.FillWith("Value {0}'s value is invalid! (must resolve manually)", value.FriendlyName));
                    }
                }
            }
            // Recursion descends into sub items, and for collections also into each element
            // returned by AsIList. The results are ORed so any invalid value anywhere sets the
            // flag.
            foreach (BaseItem subItem in obj.SubItems)
            {
                changed |= RecursiveCheckReferences(subItem, logAction);
            }
            if (obj is BaseItemCollection)
            {
                foreach (BaseValueItemContainer item in (obj as BaseItemCollection).AsIList())
                {
                    changed |= RecursiveCheckReferences(item, logAction);
                }
            }

            return changed;
        }

        #endregion

        /// <summary>
        /// Fixes inconsistencies in the definition
        /// </summary>
        public static FixResult Fix(Definition definition, Func<string, bool> ask, Settings.SettingsRepository settingsRepository)
        {
            // The set of invalid values cannot be fixed automatically, so hadChanges also becomes
            // true when values were only reported.
            bool hadChanges = false;

            List<Issue> issues = new List<Issue>();
            // The closure captures issues, so every pass writes into the same list, always at
            // warning level.
            Action<BaseObject, string> logAction = (BaseObject obj, string message) => issues.Add(new Issue(obj, message, IssueLevels.Warning));

            // Order matters. FixChanges runs before FixInvalidInheritedProperties, so dangling
            // inherited changes are first offered for logged, approved removal. Whatever is left,
            // including entries the user kept, is then removed by the last pass.
            hadChanges |= FixProperties(definition, logAction, settingsRepository);
            hadChanges |= FixPropertyGroups(definition, logAction, settingsRepository);
            hadChanges |= FixContentClasses(definition, logAction, settingsRepository);
            hadChanges |= FixChanges(definition, logAction, ask);
            hadChanges |= FixReferences(definition, logAction);
            hadChanges |= FixInvalidInheritedProperties(definition, logAction);

            // The flag and the collected issues are returned together. Issues may be non-empty
            // even when no pass changed any data.
            return new FixResult(hadChanges, issues);
        }
    }
}
