/*
 * Metadata for a setting that holds a collection of content class references. It has no attributes
 * of its own and no default value.
 */
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class ContentClassReferencesSettingInfo : BaseSettingInfo
	{
		#region Constructors

		protected ContentClassReferencesSettingInfo(BaseSettingInfo.BasicData data) : base(data)
		{
		}

		public static ContentClassReferencesSettingInfo Create(System.Xml.XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");

			if (child.Name != "ContentClassReferencesSettingInfo")
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			var basicData = LoadBasicData(child);

			return new ContentClassReferencesSettingInfo(basicData);
		}

		#endregion

		public override bool Matches(BaseSetting setting)
		{
			// Pairs with a ContentClassReferencesSetting whose key equals this info's key.
			// GetLinkedObjects reads the Classes of such a setting.
			return setting.Key.Value == Key && setting is ContentClassReferencesSetting;
		}
	}
}
