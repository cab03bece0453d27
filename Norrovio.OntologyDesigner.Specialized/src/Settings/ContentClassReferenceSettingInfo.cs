/*
 * Metadata for a setting that refers to one content class. It adds nothing to the shared
 * attributes, so Create only checks the element name and loads those attributes.
 */
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class ContentClassReferenceSettingInfo : BaseSettingInfo
	{
		#region Constructors

		protected ContentClassReferenceSettingInfo(BaseSettingInfo.BasicData data) : base(data)
		{
		}

		public static ContentClassReferenceSettingInfo Create(System.Xml.XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");

			if (child.Name != "ContentClassReferenceSettingInfo")
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			var basicData = LoadBasicData(child);

			return new ContentClassReferenceSettingInfo(basicData);
		}

		#endregion


		public override bool Matches(BaseSetting setting)
		{
			// The key is compared case-sensitively, and the setting must be a
			// ContentClassReferenceSetting.
			return setting.Key.Value == Key && setting is ContentClassReferenceSetting;
		}
	}
}
