/*
 * Setting description for a list of inner content class references, holding only the shared basic
 * data. Create checks the element name before loading that data.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class InnerContentClassReferencesSettingInfo : BaseSettingInfo
	{
		protected InnerContentClassReferencesSettingInfo(BaseSettingInfo.BasicData data)
			: base(data)
		{
		}

		public static InnerContentClassReferencesSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "InnerContentClassReferencesSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);

			return new InnerContentClassReferencesSettingInfo(data);
		}

		/// <summary>
		/// The singular InnerContentClassReferenceSetting type does not match here, even when it
		/// has the same key.
		/// </summary>
		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is InnerContentClassReferencesSetting;
		}
	}
}
