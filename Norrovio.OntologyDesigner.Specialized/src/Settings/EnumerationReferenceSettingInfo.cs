/*
 * Metadata for a setting that refers to an enumeration. It carries only the shared attributes, and
 * Create checks the element name before loading them.
 */
using Norrovio.Utils.Helpers;
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class EnumerationReferenceSettingInfo : BaseSettingInfo
	{
		#region Fields

		#endregion


		#region Constructors

		protected EnumerationReferenceSettingInfo(BaseSettingInfo.BasicData data) : base(data)
		{
		}

		public static EnumerationReferenceSettingInfo Create(System.Xml.XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");

			if (child.Name != "EnumerationReferenceSettingInfo")
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			var basicData = LoadBasicData(child);

			return new EnumerationReferenceSettingInfo(basicData);
		}

		#endregion


		#region Methods

		public override bool Matches(BaseSetting setting)
		{
			// Matches an EnumerationReferenceSetting that has the same key, compared with
			// case-sensitive string equality.
			return setting.Key.Value == Key && setting is EnumerationReferenceSetting;
		}

		#endregion
	}
}
