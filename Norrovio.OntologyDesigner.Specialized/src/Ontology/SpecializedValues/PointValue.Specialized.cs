/*
 * Stores a System.Windows.Point as a single XML attribute in the form "X; Y" using the invariant
 * culture, and parses the same form back. The value is marked invalid when parsing fails.
 */
using System;
using System.Xml;
using System.Windows;
using System.Globalization;
using Norrovio.OntologyDesigner.Base.Ontology;
namespace Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues
{
	public class PointValue : BaseTypedValue<Point>
	{
		protected override void InternalSave(XmlDocument xmlDoc, XmlNode rootNode)
		{
			// Example: Point(1.5, -2) is written as "1.5; -2". The invariant culture keeps the
			// decimal point independent of the user's locale.
			String innerText = Value.X.ToString(CultureInfo.InvariantCulture) + "; " + Value.Y.ToString(CultureInfo.InvariantCulture);
			XmlAttribute localAttribute = xmlDoc.CreateAttribute(this.XmlName);
			localAttribute.InnerText = innerText;
			rootNode.Attributes.Append(localAttribute);
		}

		protected override void InternalLoad(XmlDocument xmlDoc, XmlNode rootNode, BaseLoadingContext context)
		{
			XmlNode localNode = rootNode.Attributes[this.XmlName];
			if (localNode == null)
			{
				this.InternalUnsetValue(SetValueOrigins.FromStorage);
			}
			else
			{
				try
				{
					// The separator must be exactly a semicolon plus a space. "1.5;-2" gives one
					// part and fails, as does any text with three parts or a non-numeric part.
					String[] strings = localNode.InnerText.Split(new[] { "; " }, StringSplitOptions.None);
					if (strings.Length != 2)
					{
						throw new FormatException("Invalid point format!");
					}
					Point value = new Point();
					value.X = Double.Parse(strings[0], CultureInfo.InvariantCulture);
					value.Y = Double.Parse(strings[1], CultureInfo.InvariantCulture);
					this.InternalSetValue(value, SetValueOrigins.FromStorage);
					base.InternalSetValid(true);
				}
				catch
				{
					// Any failure unsets the value and flags it invalid instead of letting the
					// exception escape.
					this.InternalUnsetValue(SetValueOrigins.FromStorage);
					base.InternalSetValid(false);
				}
			}
		}

		protected override void InternalMerge(BaseValue value, MergeContext context)
		{
			if (!(value is PointValue))
			{
				throw new ArgumentException("value");
			}
			Value = (value as PointValue).Value;
		}

		public PointValue(String xmlNodeName, String uid, BaseValueItemContainer newOwner) : base(xmlNodeName, uid, newOwner, new Point(0, 0))
		{
		}
	}
}
