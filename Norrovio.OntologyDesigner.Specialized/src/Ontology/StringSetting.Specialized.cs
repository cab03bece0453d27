/*
 * Setting holding one string value, stored as an XML attribute named Value. The constructor
 * creates it with the setting itself passed in.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils;
namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
	public class StringSetting : BaseSetting
	{
		public static readonly string XmlNodeName = "String";

		public StringSetting(Boolean newReadOnly = false) : base(XmlNodeName, newReadOnly)
		{
			Value = new SimpleStringValue("Value", "Value", this, XmlStoragePlace.Attribute);
		}

		public SimpleStringValue Value { get; private set; }
	}
}
