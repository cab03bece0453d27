/*
 * Adapts a setting that holds a list of property references to the generic collection proxy. It
 * tells the base class how to reach the list inside the setting and how to wrap that list. Every
 * wrapped collection gets the same available properties that were given at construction. Only
 * settings with this proxy's key and of type PropertyReferencesSetting are matched.
 */
namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
	using System.Collections.Generic;
	using Norrovio.OntologyDesigner.Common.Data;
	using Norrovio.OntologyDesigner.Specialized.Ontology;
	using Norrovio.Utils.Helpers;

	public class PropertyReferencesSettingProxy :
		CollectionSettingProxy<
			PropertyReferenceCollectionProxy,
			PropertyReferenceCollection,
			PropertyReferenceProxy,
			PropertyReference,
			PropertyReferencesSetting>
	{
		private IEnumerable<PropertyInfo> availableProperties;

		public PropertyReferencesSettingProxy(
			ISettingsProxyAccess access,
			string key,
			bool isEditable,
			string title,
			string description,
			string link,
			IEnumerable<PropertyInfo> availableProperties)
			: base(access, key, isEditable, title, description, link)
		{
			ObjectHelper.CheckNotNull(availableProperties, "availableProperties");

			this.availableProperties = availableProperties;
		}

		protected override PropertyReferenceCollection ExtractData(PropertyReferencesSetting setting)
		{
			return setting.Properties;
		}

		protected override PropertyReferenceCollectionProxy CreateCollectionProxy(BaseSetting setting)
		{
			// The setting is cast without a check, so this must only be called with a
			// PropertyReferencesSetting.
			return new PropertyReferenceCollectionProxy((setting as PropertyReferencesSetting).Properties, this.availableProperties);
		}

		public override bool MatchesSetting(BaseSetting setting)
		{
			return (setting.Key.Value == this.Key) &&
				(setting is PropertyReferencesSetting);
		}
	}
}
