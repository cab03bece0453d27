/*
 * Metadata for a boolean setting. Besides the shared attributes it holds a required default, which
 * GetBoolSettingValue returns when no stored setting has the key.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using System;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class BooleanSettingInfo : BaseSettingInfo
	{
		#region Fields

		private bool defaultValue;

		#endregion


		#region Constructors

		protected BooleanSettingInfo(BaseSettingInfo.BasicData basicData, bool defaultValue) : base(basicData)
		{
			this.defaultValue = defaultValue;
		}

		/// <summary>
		/// The element name is checked here as well, so direct calls that skip
		/// BaseSettingInfo.Create are guarded the same way.
		/// </summary>
		public static BooleanSettingInfo Create(System.Xml.XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");

			if (child.Name != "BooleanSettingInfo")
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			var basicData = LoadBasicData(child);
			var defaultValueAttribute = child.Attributes["DefaultValue"];

			if (defaultValueAttribute == null)
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			// bool.Parse accepts "true" or "false" in any letter case and throws FormatException
			// on any other text.
			bool defaultValue = bool.Parse(defaultValueAttribute.InnerText);
			
			return new BooleanSettingInfo(basicData, defaultValue);
		}

		#endregion

		public override bool Matches(BaseSetting setting)
		{
			// The key, compared case-sensitively, and the BooleanSetting type must both agree. A
			// setting with the same key but another type does not match.
			return (setting.Key.Value == Key && setting is BooleanSetting);
		}


		#region Properties

		public bool DefaultValue
		{
			get
			{
				return defaultValue;
			}
		}

		#endregion
	}
}
