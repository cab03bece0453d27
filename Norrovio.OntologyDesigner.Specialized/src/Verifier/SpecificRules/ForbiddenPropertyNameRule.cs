/*
 * Warns when a property that would be exposed through OData uses a reserved OData property name.
 * Settings are resolved through SettingsHelper with the infos from the repository's providers, and
 * each gate must pass in turn. OData must be enabled on the definition. The owning content class
 * must be exposed, either through all types or because the class allows read or write. The
 * property must be exposed, either through all properties or its ODataAllow setting. Finally its
 * effective name, ODataName or else CodeName, is matched against a fixed list. Structural problems
 * throw instead of producing issues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
    public class ForbiddenPropertyNameRule : BaseRule<Property>
    {
        /// <summary>
        /// Source of the OData, content class and property setting infos; a null
        /// ODataSettingsProvider leaves OData treated as disabled.
        /// </summary>
        private SettingsRepository settingsRepository;

        public ForbiddenPropertyNameRule(SettingsRepository settingsRepository)
        {
            this.settingsRepository = settingsRepository;
        }

        public override List<Issue> Verify(Property instance, VerificationContext context)
        {
            List<Issue> issues = new List<Issue>();

            Definition definition = (context as DefinitionVerificationContext).Definition;

            if (definition == null)
            {
                throw new InvalidOperationException("Internal error: context is not of type DefinitionVerificationContext!");
            }

            // Stays false when there is no OData provider, which also keeps the later calls on
            // that provider from running.
            bool odataEnabled = false;

            if (settingsRepository.ODataSettingsProvider != null)
            {
                odataEnabled = SettingsHelper.GetBoolSettingValue(definition.Options.OData.Settings, definition, "ODataEnabled", SettingsHelper.GetODataSetting, settingsRepository.ODataSettingsProvider.GetInfos());
            }

            // A property without a property class has no settings to read; PropertyClassNotNullRule
            // reports it.
            if (odataEnabled && instance.PropertyClassGuid.Value != null)
            {
                bool odataExposeAllTypes = SettingsHelper.GetBoolSettingValue(definition.Options.OData.Settings, definition, "ODataExposeAllTypes", SettingsHelper.GetODataSetting, settingsRepository.ODataSettingsProvider.GetInfos());

                ContentClass contentClass = instance.Traverse(p => p.ParentCollection as Properties).Traverse(p => p.Parent as ContentClass);

                // A null owning class aborts the whole verification with an exception rather than
                // adding an issue.
                if (contentClass == null)
                {
                    throw new InvalidOperationException("Internal error: corrupted ontology structure!");
                }

                // Either read or write access is enough; both lookups use the setting infos for
                // the content class's ClassType.
                bool odataAllowContentClassReadOrWrite =
                    SettingsHelper.GetBoolSettingValue(contentClass.Settings, definition, "ODataAllowRead", SettingsHelper.GetContentClassSetting, settingsRepository.ContentClassSettingsProvider.GetInfos(contentClass.ClassType.Value))
                    || SettingsHelper.GetBoolSettingValue(contentClass.Settings, definition, "ODataAllowWrite", SettingsHelper.GetContentClassSetting, settingsRepository.ContentClassSettingsProvider.GetInfos(contentClass.ClassType.Value));


                if (odataExposeAllTypes || odataAllowContentClassReadOrWrite)
                {
                    bool odataExposeAllProperties = SettingsHelper.GetBoolSettingValue(definition.Options.OData.Settings, definition, "ODataExposeAllProperties", SettingsHelper.GetODataSetting, settingsRepository.ODataSettingsProvider.GetInfos());

                    // Property setting infos are keyed by the property class GUID, which the
                    // earlier null check ensures is present.
                    bool odataAllowProperty = SettingsHelper.GetBoolSettingValue(instance.Settings, definition, "ODataAllow", SettingsHelper.GetPropertySetting, settingsRepository.PropertySettingsProvider.GetInfos(instance.PropertyClassGuid.Value.Guid.Value));

                    if (odataExposeAllProperties || odataAllowProperty)
                    {
                        string odataPropertyName = SettingsHelper.GetStringSettingValue(instance.Settings, definition, "ODataName", SettingsHelper.GetPropertySetting, settingsRepository.PropertySettingsProvider.GetInfos(instance.PropertyClassGuid.Value.Guid.Value));

                        // A blank or whitespace ODataName falls back to CodeName. For example,
                        // ODataName "" with CodeName "Name" is checked, and reported, as "Name".
                        if (string.IsNullOrWhiteSpace(odataPropertyName))
                        {
                            odataPropertyName = instance.CodeName.Value;
                        }

                        // The array Contains uses default string equality, so matching is
                        // case-sensitive and "name" is not reserved.
                        if (new string[] { "Id", "BaseContent", "Name", "Author", "Updated", "ListOrder", "Image", "ImageUrl", "Thumbnail", "ThumbnailUrl" }.Contains(odataPropertyName))
                        {
                            issues.Add(new Issue(instance, StringHelper.FillWith("Property OData name {0} is reserved and cannot be used. You may use ODataName setting to override OData property name.", odataPropertyName), IssueLevels.Warning));
                        }
                    }
                }

            }

            return issues;
        }
    }
}
