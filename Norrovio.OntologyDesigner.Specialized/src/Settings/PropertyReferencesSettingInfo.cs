/*
 * Setting description for a list of property references, holding only the shared basic data.
 * Create rejects any node not named PropertyReferencesSettingInfo.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class PropertyReferencesSettingInfo : BaseSettingInfo
	{
		protected PropertyReferencesSettingInfo(BaseSettingInfo.BasicData data)
			: base(data)
		{
		}

		public static PropertyReferencesSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "PropertyReferencesSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);

			return new PropertyReferencesSettingInfo(data);
		}

		/// <summary>
		/// The singular PropertyReferenceSetting type does not match here, even with an equal key.
		/// </summary>
		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is PropertyReferencesSetting;
		}
	}
}
