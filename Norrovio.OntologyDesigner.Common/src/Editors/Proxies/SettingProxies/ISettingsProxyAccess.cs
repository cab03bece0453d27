/*
 * Callbacks that a setting proxy makes to its host. One reports a change in the edited state. The
 * other looks up an inherited setting: the setting comes back through the ref parameter and the
 * bool return gives the outcome.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
	public interface ISettingsProxyAccess
	{
		void NotifyEditedChanged(BaseSettingProxy sender, bool newValue);
		bool GetInheritedSetting(BaseSettingProxy sender, ref BaseSetting value);
	}
}
