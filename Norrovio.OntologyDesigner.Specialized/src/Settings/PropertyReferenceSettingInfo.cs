/*
 * Setting description for a single property reference, holding only the shared basic data. Create
 * rejects any node not named PropertyReferenceSettingInfo.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class PropertyReferenceSettingInfo : BaseSettingInfo
	{
		protected PropertyReferenceSettingInfo(BaseSettingInfo.BasicData data)
			: base(data)
		{
		}

		public static PropertyReferenceSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "PropertyReferenceSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);

			return new PropertyReferenceSettingInfo(data);
		}

		/// <summary>
		/// A match requires both the same key and a PropertyReferenceSetting instance.
		/// </summary>
		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is PropertyReferenceSetting;
		}
	}
}
