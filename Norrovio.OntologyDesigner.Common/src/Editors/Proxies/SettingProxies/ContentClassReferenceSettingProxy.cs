/*
 * Edits a setting that references a single content class. The setting stores a ContentClass, but
 * the editor works with ContentClassInfo entries from availableClasses. Both the local value and
 * the inherited value are translated by taking the first entry whose ContentClass equals the
 * stored class with ==. A stored class that is absent from availableClasses therefore reads as
 * null. Writing Value stores the info's ContentClass and requires a local setting.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    public class ContentClassReferenceSettingProxy: BaseSettingProxy
    {
        /// <summary>
        /// The candidate classes used both to translate stored references and for selection through
        /// AvailableClasses.
        /// </summary>
        private readonly IEnumerable<ContentClassInfo> availableClasses;

        private ContentClassInfo GetDefaultValue()
        {
            BaseSetting inheritedSetting = null;
            // Only an inherited ContentClassReferenceSetting counts; an inherited setting of
            // another type, or no match, yields null.
            if (this.access.GetInheritedSetting(this, ref inheritedSetting) && inheritedSetting is ContentClassReferenceSetting)
                return this.availableClasses.Where(c => c.ContentClass == ((ContentClassReferenceSetting)inheritedSetting).Value.Value).FirstOrDefault();

            return null;
        }

        protected override void OnSettingChanged()
        {
            // Rejects any other setting type, so the `as` casts in Value see a
            // ContentClassReferenceSetting or null.
            if (Setting != null  &&  !(Setting is ContentClassReferenceSetting))
                throw new InvalidOperationException("Internal error: invalid setting type!");

            this.OnPropertyChanged("Value");
            base.OnSettingChanged();
        }
        protected override void OnEditedChanged(bool value)
        {
            base.OnEditedChanged(value);
        }

        public ContentClassReferenceSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, IEnumerable<ContentClassInfo> availableClasses) :
            base(access, key, isEditable , title, description, link)
        {
            ObjectHelper.CheckNotNull(availableClasses, "availableClasses");

            this.availableClasses = availableClasses;
        }

        public override void NotifyDefaultValueChanged()
        {
            OnPropertyChanged("Value");
        }

        public override BaseSetting CreateSetting()
        {
            // A new setting starts with no class referenced, unlike the boolean and date proxies,
            // so the inherited class is not carried into it. Value then reads null until one is
            // chosen.
            ContentClassReferenceSetting result = new ContentClassReferenceSetting(false);
            result.Key.Value = Key;
            result.Value.Value = null;

            return result;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            return setting.Key.Value == Key  &&  setting is ContentClassReferenceSetting;
        }

        public ContentClassInfo Value
        {
            // Each read scans availableClasses again; with duplicate ContentClass entries, the
            // first one is returned.
            get { return Setting != null ? this.availableClasses.Where(c => c.ContentClass == (Setting as ContentClassReferenceSetting).Value.Value).FirstOrDefault() : this.GetDefaultValue(); }
            set
            {
                // A null value clears the reference to no class.
                if (Setting != null)
                    (Setting as ContentClassReferenceSetting).Value.Value = value != null ? value.ContentClass : null;
                else
                    throw new InvalidOperationException("Attempt to set value when setting is not set!");
            }
        }

        /// <summary>
        /// Exposed so the editor can offer the same list that Value translates against.
        /// </summary>
        public IEnumerable<ContentClassInfo> AvailableClasses
        {
            get { return this.availableClasses; }
        }
    }
}
