/*
 * Edits one boolean setting. Value comes from the local BooleanSetting when one is assigned.
 * Otherwise it comes from an inherited BooleanSetting found through access, and failing that from
 * the constructor default. Writing Value requires a local setting.
 */
using System;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    public class BooleanSettingProxy: BaseSettingProxy
    {
        private bool defaultValue;

        private bool GetDefaultValue()
        {
            BaseSetting inheritedSetting = null;
            // An inherited setting with the same key but another type is ignored, and the
            // constructor default is used instead.
            if(access.GetInheritedSetting (this, ref inheritedSetting) && inheritedSetting is BooleanSetting) {
                return ((BooleanSetting)inheritedSetting).Value.Value;
            }
            
            return this.defaultValue;
        }

        protected override void OnEditedChanged(bool value)
        {
            base.OnEditedChanged(value);
        }
        protected override void OnSettingChanged()
        {
            // Rejects any other setting type, so the unchecked `as` casts in Value always see a
            // BooleanSetting or null.
            if (Setting != null  &&  !(Setting is BooleanSetting))
                throw new InvalidOperationException("Internal error: invalid setting type!");

            OnPropertyChanged("Value");
            base.OnSettingChanged ();
        }

        public BooleanSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, bool defaultValue) : base(access, key, isEditable, title, description, link)
        {
            this.defaultValue = defaultValue;
        }

        public override void NotifyDefaultValueChanged()
        {
            OnPropertyChanged("Value");
        }

        public override BaseSetting CreateSetting()
        {
            // The new setting is seeded with the currently shown default, so switching to edited
            // keeps the displayed value. Example: inherited true and constructor default false
            // gives a setting holding true.
            BooleanSetting result = new BooleanSetting(false);
            result.Key.Value = Key;
            result.Value.Value = this.GetDefaultValue();

            return result;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            return setting.Key.Value == Key  &&  setting is BooleanSetting;
        }

        public bool Value
        {
            get { return Setting != null ? (Setting as BooleanSetting).Value.Value : this.GetDefaultValue(); }
            set
            {
                // Callers must assign a setting, for example one from CreateSetting, before
                // writing; otherwise this throws.
                if (Setting != null)
                    (Setting as BooleanSetting).Value.Value = value;
                else
                    throw new InvalidOperationException("Attempt to set value when setting is not available!");
            }
        }
    }
}
