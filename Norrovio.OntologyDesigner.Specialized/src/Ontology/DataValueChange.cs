/*
 * Describes a change to one property data value. ChangedDataValue references the data value being
 * changed, while Default and Indexed carry the changed default text and indexed flag. Its own Guid
 * attribute gives UniqueObject its key, and FriendlyName comes from the referenced data value.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class DataValueChange : BaseCollectionItem
    {
        public static readonly string XmlNodeName = "DataValueChange";

        /// <summary>
        /// Unlike the other items here, newReadOnly has no default, so every caller must pass it,
        /// as the DataValueChanges factory does.
        /// </summary>
        public DataValueChange(bool newReadOnly)
            : base(XmlNodeName, newReadOnly)
        {
            ChangedDataValue = new ChangedPropertyDataValueReferenceValue("ChangeGuid", "ChangeGuid", this, XmlStoragePlace.XmlAttribute);
            Default = new SimpleStringValue("Default", "Default", this, XmlStoragePlace.XmlElement, string.Empty);
            Guid = new GuidAttributeValue(this);
            Indexed = new SimpleValue<bool>("Indexed", "Indexed", this, XmlStoragePlace.XmlAttribute, default(bool));
        }


        public override string UniqueObject
        {
            get
            {
                return Guid.Value.ToString();
            }
        }


        public ChangedPropertyDataValueReferenceValue ChangedDataValue { get; private set; }
        public GuidAttributeValue Guid { get; private set; }
        public BaseTypedValue<bool> Indexed { get; private set; }
        public BaseTypedValue<string> Default {  get; private set; }

        public override string FriendlyName
        {
            get
            {
                // Returns null while the reference is unset, and the referenced value's own label
                // otherwise.
                return ChangedDataValue.Value != null ? ChangedDataValue.Value.FriendlyName : null;
            }
        }
    }
}
