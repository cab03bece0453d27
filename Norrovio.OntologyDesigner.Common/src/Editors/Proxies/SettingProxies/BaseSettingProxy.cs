/*
 * Base for one setting shown in the editor. It holds fixed descriptive data (key, title,
 * description, link, read-only flag) and the locally assigned BaseSetting, which is null when the
 * setting is not overridden here. Assigning Setting runs OnSettingChanged. Subclasses check the
 * setting's type there and raise their value property, then the base raises IsEdited. Requests to
 * toggle editing are not applied here; they are forwarded to the shared access object. Subclasses
 * supply CreateSetting, MatchesSetting and default-value notifications.
 */
using System.ComponentModel;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    public abstract class BaseSettingProxy: INotifyPropertyChanged
    {
        private readonly string key;
        private readonly bool isReadOnly;
        private readonly string title;
        private readonly string link;
        private readonly string description;
        private BaseSetting setting;

        /// <summary>
        /// Shared with the owning settings proxy; subclasses use it to look up inherited settings,
        /// and the base uses it to report edit toggles.
        /// </summary>
        protected readonly ISettingsProxyAccess access;

        public abstract void NotifyDefaultValueChanged();

        public abstract BaseSetting CreateSetting();
        public abstract bool MatchesSetting(BaseSetting setting);

        protected virtual void OnEditedChanged(bool value)
        {
            access.NotifyEditedChanged(this, value);
        }
        protected virtual void OnSettingChanged()
        {
            OnPropertyChanged("IsEdited");
        }
        protected virtual void OnPropertyChanged(string name)
        {
            // With no subscribers, the notification is silently dropped.
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public BaseSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link)
        {
            ObjectHelper.CheckNotNull(access, "access");

            this.key = key;
            // Stored inverted, so IsReadOnly is true exactly when the constructor received
            // isEditable false.
            this.isReadOnly = !isEditable;
            this.title = title;
            this.description = description;
            this.link = link;
            this.access = access;
        }

        public string Key { get { return key; } }

        public bool IsReadOnly { get { return isReadOnly; } }

        public string Title { get { return this.title; } }

        public string Description { get { return this.description; } }

        public string Link { get { return this.link; } }

        public bool IsEdited
        {
            // A proxy counts as edited exactly when it holds a local setting, whatever value that
            // setting has.
            get { return Setting != null; }
            set
            {
                // The setter only tells access about the request and does not change Setting
                // itself. IsEdited is raised afterwards, so listeners read Setting as it stands
                // after access has handled the call.
                this.OnEditedChanged(value);
                this.OnPropertyChanged("IsEdited");
            }
        }

        public BaseSetting Setting
        {
            get { return this.setting; }
            set
            {
                // The field is assigned before the change hook runs, so overrides see the new
                // setting.
                this.setting = value;
                this.OnSettingChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
