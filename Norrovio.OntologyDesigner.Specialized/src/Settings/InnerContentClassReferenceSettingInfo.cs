/*
 * Setting description for a single inner content class reference, holding only the shared basic
 * data. Create checks the element name before loading that data.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class InnerContentClassReferenceSettingInfo : BaseSettingInfo
	{
		protected InnerContentClassReferenceSettingInfo(BaseSettingInfo.BasicData data)
			: base(data)
		{
		}

		public static InnerContentClassReferenceSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "InnerContentClassReferenceSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);

			return new InnerContentClassReferenceSettingInfo(data);
		}

		/// <summary>
		/// A setting matches only if its key equals this info's key and it is an
		/// InnerContentClassReferenceSetting.
		/// </summary>
		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is InnerContentClassReferenceSetting;
		}
	}
}
