/*
 * Setting description for a list of relation references, holding only the shared basic data.
 * Create rejects any node not named RelationReferencesSettingInfo.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class RelationReferencesSettingInfo : BaseSettingInfo
	{
		protected RelationReferencesSettingInfo(BaseSettingInfo.BasicData data)
			: base(data)
		{
		}

		public static RelationReferencesSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "RelationReferencesSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);

			return new RelationReferencesSettingInfo(data);
		}

		/// <summary>
		/// The singular RelationReferenceSetting type does not match here, even with an equal key.
		/// </summary>
		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is RelationReferencesSetting;
		}
	}
}
