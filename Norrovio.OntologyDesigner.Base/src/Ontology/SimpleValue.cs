/*
 * Loads and saves one typed value as text in its owner's XML element, at the storage place fixed
 * when the value is built. On load, ReadText finds the text for that place and FromText parses it
 * by T. A missing node leaves the value unset, unparsable text leaves it unset and invalid, and
 * parsed text sets it and marks it valid, all with the Loading origin. On save, ToText formats
 * Value in a form FromText reads back, and the text is written to the same place. Merging copies
 * another SimpleValue<T>'s value with the Merge origin.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// A value kept as text in its owner's element, at the given storage place. Enums are written
    /// as their numbers; everything else is written culture-invariant.
    /// </summary>
    public class SimpleValue<T> : BaseTypedValue<T>
    {
        /// <summary>
        /// Decides where ReadText looks and where InternalSave writes, so one value always reads
        /// from the place it writes to.
        /// </summary>
        private readonly XmlStoragePlace storagePlace;

        public SimpleValue(string xmlName, string uid, BaseValueItemContainer owner, XmlStoragePlace storagePlace = XmlStoragePlace.Element, T defaultValue = default(T))
            : base(xmlName, uid, owner, defaultValue)
        {
            this.storagePlace = storagePlace;
        }

        protected override void InternalLoad(XmlDocument xmlDoc, XmlNode rootNode, BaseLoadingContext context)
        {
            string text = ReadText(rootNode);
            // A missing node leaves the value unset; text that cannot be read also marks it invalid.
            if (text == null)
            {
                InternalUnsetValue(SetValueOrigins.Loading);
                return;
            }
            T newValue;
            try
            {
                // FromText throws on any text it cannot parse, and every such exception is caught
                // below as a load failure.
                newValue = FromText(text);
            }
            catch (Exception)
            {
                InternalUnsetValue(SetValueOrigins.Loading);
                InternalSetValid(false);
                return;
            }
            InternalSetValue(newValue, SetValueOrigins.Loading);
            // This also clears an invalid mark left by an earlier failed load.
            InternalSetValid(true);
        }

        protected override void InternalSave(XmlDocument xmlDoc, XmlNode rootNode)
        {
            string text = ToText(Value);
            switch (storagePlace)
            {
                case XmlStoragePlace.Attribute:
                    // XmlAttributeCollection.Append replaces an attribute of the same name that is
                    // already on the element.
                    XmlAttribute attribute = xmlDoc.CreateAttribute(XmlName);
                    attribute.Value = text;
                    rootNode.Attributes.Append(attribute);
                    break;
                case XmlStoragePlace.BodyText:
                    // The text node follows any child elements already appended; ReadText collects
                    // every direct text node wherever it sits.
                    rootNode.AppendChild(xmlDoc.CreateTextNode(text));
                    break;
                case XmlStoragePlace.InlineXml:
                    XmlElement inlineElement = xmlDoc.CreateElement(XmlName);
                    inlineElement.AppendChild(xmlDoc.CreateCDataSection(text));
                    rootNode.AppendChild(inlineElement);
                    break;
                default:
                    // Element, MainDocument and NewDocument all end up here as a child element
                    // named after the value.
                    XmlElement element = xmlDoc.CreateElement(XmlName);
                    element.InnerText = text;
                    rootNode.AppendChild(element);
                    break;
            }
        }

        protected override void InternalMerge(BaseValue value, MergeContext context)
        {
            // A null argument also fails this check and throws.
            if (!(value is SimpleValue<T>))
            {
                throw new ArgumentException("value");
            }
            // The Merge origin keeps this change out of the ReadOnly check and the history.
            InternalSetValue((value as SimpleValue<T>).Value, SetValueOrigins.Merge);
        }

        /// <summary>
        /// The stored text, or null when the node is missing.
        /// </summary>
        private string ReadText(XmlNode rootNode)
        {
            switch (storagePlace)
            {
                case XmlStoragePlace.Attribute:
                    XmlAttribute attribute = rootNode.Attributes[XmlName];
                    return attribute == null ? null : attribute.Value;
                case XmlStoragePlace.BodyText:
                    // Only the element's own text, not that of its child elements.
                    StringBuilder text = null;
                    // For example, <x>ab<c>zz</c>cd</x> gives "abcd". With no text or CDATA child
                    // at all, text stays null and the value is left unset.
                    foreach (XmlNode child in rootNode.ChildNodes)
                    {
                        if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.CDATA)
                        {
                            text = (text ?? new StringBuilder()).Append(child.Value);
                        }
                    }
                    return text == null ? null : text.ToString();
                default:
                    // InlineXml is read here too, because InnerText includes the CDATA content
                    // that InternalSave writes.
                    XmlElement element = rootNode[XmlName];
                    // An element that is present but empty gives "", not null. A string then loads
                    // as empty, and most other types fail to parse and become invalid.
                    return element == null ? null : element.InnerText;
            }
        }

        /// <summary>
        /// The tests run in order, so enums are caught before the general IFormattable branch. A
        /// null value writes empty text.
        /// </summary>
        private static string ToText(T value)
        {
            object obj = value;
            if (obj == null)
            {
                return string.Empty;
            }
            if (obj is Enum)
            {
                // An enum is written as its number. For example, a member with value 3 is written
                // as "3", which Enum.Parse in FromText reads back.
                return Convert.ToInt64(obj, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            if (obj is bool)
            {
                // Lowercase, unlike bool.ToString; bool.Parse accepts either case.
                return (bool)obj ? "true" : "false";
            }
            if (obj is Guid)
            {
                return ((Guid)obj).ToString("D");
            }
            if (obj is DateTime)
            {
                // The "o" format keeps the DateTimeKind, which DateTimeStyles.RoundtripKind
                // restores on load.
                return ((DateTime)obj).ToString("o", CultureInfo.InvariantCulture);
            }
            if (obj is TimeSpan)
            {
                // The "c" format gives, for example, "1.02:00:00" for one day and two hours.
                return ((TimeSpan)obj).ToString("c", CultureInfo.InvariantCulture);
            }
            if (obj is float || obj is double)
            {
                // "R" reads back to the same number.
                return (obj as IFormattable).ToString("R", CultureInfo.InvariantCulture);
            }
            if (obj is IFormattable)
            {
                // This covers int, decimal and the other formattable types, using the general
                // format.
                return (obj as IFormattable).ToString(null, CultureInfo.InvariantCulture);
            }
            return obj.ToString();
        }

        private static T FromText(string text)
        {
            Type type = typeof(T);
            if (type == typeof(string))
            {
                // Strings are returned untrimmed, unlike enums and bools.
                return (T)(object)text;
            }
            if (type.IsEnum)
            {
                // Enum.Parse accepts both member names and the numbers ToText writes, and it is
                // case-sensitive.
                return (T)Enum.Parse(type, text.Trim());
            }
            if (type == typeof(bool))
            {
                return (T)(object)bool.Parse(text.Trim());
            }
            if (type == typeof(Guid))
            {
                return (T)(object)Guid.Parse(text);
            }
            if (type == typeof(DateTime))
            {
                return (T)(object)DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            if (type == typeof(TimeSpan))
            {
                return (T)(object)TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            }
            // Any other T goes through Convert.ChangeType; a type it cannot convert to throws, and
            // the load treats that as invalid text.
            return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
