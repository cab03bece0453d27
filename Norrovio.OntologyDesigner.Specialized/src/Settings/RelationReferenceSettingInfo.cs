/*
 * Setting description for a single relation reference, holding only the shared basic data. Create
 * rejects any node not named RelationReferenceSettingInfo.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class RelationReferenceSettingInfo : BaseSettingInfo
	{
		protected RelationReferenceSettingInfo(BaseSettingInfo.BasicData data)
			: base(data)
		{
		}

		public static RelationReferenceSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "RelationReferenceSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);

			return new RelationReferenceSettingInfo(data);
		}

		/// <summary>
		/// A match requires both the same key and a RelationReferenceSetting instance.
		/// </summary>
		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is RelationReferenceSetting;
		}
	}
}
