/*
 * Adapts a setting that holds a list of relation references to the generic collection proxy. It
 * supplies how to reach the list inside the setting and how to wrap it. Each wrapped collection
 * receives the available relations passed at construction. Matching requires both this proxy's key
 * and a RelationReferencesSetting.
 */
namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
	using System.Collections.Generic;
	using Norrovio.OntologyDesigner.Common.Data;
	using Norrovio.OntologyDesigner.Specialized.Ontology;
	using Norrovio.Utils.Helpers;

	public class RelationReferencesSettingProxy :
		CollectionSettingProxy<
			RelationReferenceCollectionProxy,
			RelationReferenceCollection,
			RelationReferenceProxy,
			RelationReference,
			RelationReferencesSetting>
	{
		private IEnumerable<RelationInfo> availableRelations;

		public RelationReferencesSettingProxy(
			ISettingsProxyAccess access,
			string key,
			bool isEditable,
			string title,
			string description,
			string link,
			IEnumerable<RelationInfo> availableRelations)
			: base(access, key, isEditable, title, description, link)
		{
			ObjectHelper.CheckNotNull(availableRelations, "availableClasses");

			this.availableRelations = availableRelations;
		}

		protected override RelationReferenceCollection ExtractData(RelationReferencesSetting setting)
		{
			return setting.Relations;
		}

		protected override RelationReferenceCollectionProxy CreateCollectionProxy(BaseSetting setting)
		{
			// The setting is cast without a check, so callers must pass a
			// RelationReferencesSetting.
			return new RelationReferenceCollectionProxy((setting as RelationReferencesSetting).Relations, this.availableRelations);
		}

		public override bool MatchesSetting(BaseSetting setting)
		{
			return (setting.Key.Value == this.Key) &&
				(setting is RelationReferencesSetting);
		}
	}
}
