/*
 * Setting description for plain string settings, adding a required string default to the shared
 * basic data. Create reads that default from the DefaultValue attribute.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class StringSettingInfo : BaseSettingInfo
	{
		protected StringSettingInfo(BaseSettingInfo.BasicData data, string defaultValue)
			: base(data)
		{
			this.defaultValue = defaultValue;
		}

		public static StringSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "StringSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);
			// A missing attribute throws, but a present one is taken verbatim, with no trimming,
			// so a blank default is accepted.
			XmlAttribute defaultValAttr = child.Attributes["DefaultValue"];
			if (defaultValAttr == null)
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			string defaultValue = defaultValAttr.InnerText;
			return new StringSettingInfo(data, defaultValue);
		}

		public string DefaultValue
		{
			get { return this.defaultValue; }
		}

		/// <summary>
		/// Only StringSetting instances with the same key match; a LongStringSetting with that key
		/// does not.
		/// </summary>
		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is StringSetting;
		}

		private string defaultValue;


	}
}
