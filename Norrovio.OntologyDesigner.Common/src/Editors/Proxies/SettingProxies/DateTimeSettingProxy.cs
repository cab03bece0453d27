/*
 * Edits one DateTime setting. Value comes from the local DateTimeSetting when one is assigned.
 * Otherwise it comes from an inherited DateTimeSetting found through access, and failing that from
 * the constructor default. Writing requires a local setting.
 */
using System;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    public class DateTimeSettingProxy: BaseSettingProxy
    {
        private DateTime defaultValue;

        private DateTime GetDefaultValue()
        {
            BaseSetting inheritedSetting = null;
            // An inherited setting with the same key but of another type is ignored in favour of
            // the constructor default.
            if(access.GetInheritedSetting (this, ref inheritedSetting) && inheritedSetting is DateTimeSetting) {
                return ((DateTimeSetting)inheritedSetting).Value.Value;
            }
            
            return this.defaultValue;
        }

        protected override void OnSettingChanged()
        {
            // Rejects any other setting type, so the `as` casts in Value see a DateTimeSetting or
            // null.
            if (Setting != null  &&  !(Setting is DateTimeSetting))
                throw new InvalidOperationException("Internal error: invalid setting type!");

            OnPropertyChanged("Value");
            base.OnSettingChanged ();
        }

        public DateTimeSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, DateTime defaultValue) :
            base(access, key, isEditable, title, description, link)
        {
            this.defaultValue = defaultValue;
        }

        public override void NotifyDefaultValueChanged()
        {
            OnPropertyChanged("Value");
        }

        public override BaseSetting CreateSetting()
        {
            DateTimeSetting result = new DateTimeSetting(false);
            result.Key.Value = Key;
            // The new setting is seeded with the currently shown default, inherited or
            // constructor-given, so switching to edited does not change the displayed date.
            result.Value.Value = this.GetDefaultValue();

            return result;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            return setting.Key.Value == Key  &&  setting is DateTimeSetting;
        }

        public DateTime Value
        {
            get { return Setting != null ? (Setting as DateTimeSetting).Value.Value : this.GetDefaultValue(); }
            set
            {
                // Throws unless a local setting has been assigned first, for example one from
                // CreateSetting.
                if (Setting != null)
                    (Setting as DateTimeSetting).Value.Value = value;
                else
                    throw new InvalidOperationException("Attempt to set value when setting is not available!");
            }
        }
    }
}
