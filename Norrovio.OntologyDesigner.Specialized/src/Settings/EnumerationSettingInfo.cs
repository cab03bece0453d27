/*
 * Describes an enumeration setting: a fixed list of allowed strings and a default that must be one
 * of them, read from an EnumerationSettingInfo XML element. Create validates the element and
 * throws InvalidOperationException on any structural error. Matches pairs this description with an
 * EnumerationSetting that has the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class EnumerationSettingInfo : BaseSettingInfo
	{
		protected EnumerationSettingInfo(BaseSettingInfo.BasicData data, string defaultValue, IEnumerable<string> availableValues)
			: base(data)
		{
			ObjectHelper.CheckNotNull(availableValues, "availableValues");
			this.defaultValue = defaultValue;
			this.availableValues = availableValues;
		}

		public static EnumerationSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "EnumerationSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);
			XmlElement valuesElem = child["ValueOptions"];
			if (valuesElem == null)
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			List<string> values = new List<string>();
			// Every child node must be a Value element with a nonblank Name attribute; any other
			// child, an XML comment included, makes the whole load fail. Duplicate names are kept.
			foreach (XmlNode valueElem in valuesElem)
			{
				if (valueElem.Name != "Value" || valueElem.Attributes["Name"] == null || string.IsNullOrWhiteSpace(valueElem.Attributes["Name"].InnerText))
					throw new InvalidOperationException("Internal error: Invalid XML structure!");

				values.Add(valueElem.Attributes["Name"].InnerText);
			}
			XmlAttribute defaultValAttr = child.Attributes["DefaultValue"];
			if (defaultValAttr == null)
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			string defaultValue = defaultValAttr.InnerText;
			// List.Contains compares case-sensitively, so options Left and Right with DefaultValue
			// left throw. An empty ValueOptions element always throws at this point.
			if (!values.Contains(defaultValue))
				throw new InvalidOperationException("Internal error: Invalid XML structure!");

			return new EnumerationSettingInfo(data, defaultValue, values);
		}

		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is EnumerationSetting;
		}

		public string DefaultValue
		{
			get { return this.defaultValue; }
		}

		private string defaultValue;

		public IEnumerable<string> AvailableValues
		{
			get { return this.availableValues; }
		}

		private IEnumerable<string> availableValues;

	}
}
