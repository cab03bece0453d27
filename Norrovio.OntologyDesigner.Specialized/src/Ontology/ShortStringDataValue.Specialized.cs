/*
 * Describes a short-string data value whose only extra member is a default string, stored as an
 * XML attribute named Default and created in the constructor.
 */
using System;
using System.ComponentModel;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
	public class ShortStringDataValue : BaseDataValue
	{
		public static readonly string XmlNodeName = "ShortString";

		public ShortStringDataValue(Boolean newReadOnly = false) : base(XmlNodeName, newReadOnly)
		{
			DefaultValue = new SimpleStringValue("Default", "Default", this, XmlStoragePlace.Attribute);
		}

		public BaseTypedValue<string> DefaultValue { get; private set; }
	}
}
