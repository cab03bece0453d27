/*
 * Setting description for long text settings, adding a required string default to the shared basic
 * data. Create reads that default from the DefaultValue attribute.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class LongStringSettingInfo : BaseSettingInfo
	{
		protected LongStringSettingInfo(BaseSettingInfo.BasicData data, string defaultValue)
			: base(data)
		{
			this.defaultValue = defaultValue;
		}

		public static LongStringSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "LongStringSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);
			XmlAttribute defaultValAttr = child.Attributes["DefaultValue"];
			if (defaultValAttr == null)
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			// The attribute must be present, but its text is taken as is, with no trimming or
			// length check, so a blank value is accepted.
			string defaultValue = defaultValAttr.InnerText;
			return new LongStringSettingInfo(data, defaultValue);
		}

		/// <summary>
		/// Only LongStringSetting instances with the same key match; a StringSetting with that key
		/// does not.
		/// </summary>
		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is LongStringSetting;
		}

		public string DefaultValue
		{
			get { return this.defaultValue; }
		}

		private string defaultValue;


	}
}
