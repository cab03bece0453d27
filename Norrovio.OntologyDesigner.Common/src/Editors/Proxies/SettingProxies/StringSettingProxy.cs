/*
 * Exposes one string setting to editors and falls back to a default while the setting does not
 * exist. The default is the inherited setting's value when the access object finds one of string
 * type; otherwise it is the constructor's value. Value reads the stored setting when there is one.
 * Writing Value needs a setting in place, and CreateSetting builds one seeded with the current
 * default. A Value notification is raised whenever the setting or the default changes, so bindings
 * reread whichever source applies.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    public class StringSettingProxy : BaseSettingProxy
    {
        private string defaultValue;

        /// <summary>
        /// An inherited value takes precedence over the constructor default. An inherited setting
        /// of another type is ignored.
        /// </summary>
        private string GetDefaultValue()
        {
            BaseSetting inheritedSetting = null;
            if (access.GetInheritedSetting(this, ref inheritedSetting))
            {
                if (inheritedSetting is StringSetting)
                {
                    return (inheritedSetting as StringSetting).Value.Value;
                }
            }
            return defaultValue;
        }

        protected override void OnEditedChanged(bool value)
        {
            base.OnEditedChanged(value);            
        }

        protected override void OnSettingChanged()
        {
            // A null setting is allowed and means the default applies. Any other type is rejected
            // here, which is what lets Value cast with as without checking.
            if (Setting != null && !(Setting is StringSetting))
            {
                throw new InvalidOperationException("Internal error: invalid setting type!");
            }
            OnPropertyChanged("Value");
            base.OnSettingChanged();
        }

        public StringSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, string defaultValue)
            : base(access, key, isEditable, title, description, link)
        {
            this.defaultValue = defaultValue;
        }

        public override void NotifyDefaultValueChanged()
        {
            OnPropertyChanged("Value");
        }

        public override BaseSetting CreateSetting()
        {
            // The key is copied, and the value is seeded from GetDefaultValue, so a new setting
            // starts with the inherited value if there is one.
            var setting = new StringSetting(false); 
            setting.Key.Value = this.Key;
            setting.Value.Value = GetDefaultValue();
            return setting;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            // Both key and type must match, so a non-string setting that shares the key is not
            // claimed.
            return setting.Key.Value == Key && setting is StringSetting;
        }

        public string Value
        {
            get
            {
                if (Setting != null)
                {                    
                    return (Setting as StringSetting).Value.Value;
                }                  
                return GetDefaultValue();
            }
            set
            {
                if (Setting != null)
                {
                    (Setting as StringSetting).Value.Value = value;
                }
                else
                {
                    // Writing without a setting throws instead of changing the default, so callers
                    // must create the setting first.
                    throw new InvalidOperationException("Attempt to set value when setting is not available!");
                }
            }
        }
    }
}
