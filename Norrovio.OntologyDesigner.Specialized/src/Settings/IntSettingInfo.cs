/*
 * Setting description for integer settings, adding a required integer default to the shared basic
 * data. Create reads it from the DefaultValue attribute.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class IntSettingInfo : BaseSettingInfo
	{
		protected IntSettingInfo(BaseSettingInfo.BasicData data, int defaultValue)
			: base(data)
		{
			this.defaultValue = defaultValue;
		}

		public static IntSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "IntSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);
			XmlAttribute defaultValAttr = child.Attributes["DefaultValue"];
			if (defaultValAttr == null)
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			// int.Parse uses the current culture and throws FormatException for text such as abc
			// or OverflowException beyond the Int32 range; the text 42 yields 42.
			int defaultValue = int.Parse(defaultValAttr.InnerText);
			return new IntSettingInfo(data, defaultValue);
		}

		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is IntSetting;
		}

		public int DefaultValue
		{
			get { return this.defaultValue; }
		}

		private int defaultValue;


	}
}
