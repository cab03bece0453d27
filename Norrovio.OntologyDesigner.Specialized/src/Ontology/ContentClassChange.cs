/*
 * Records a change applied to an existing content class. ChangedClass references the class being
 * changed, and the remaining values carry globalization, icons, property changes and settings for
 * that change. The item declares its own Guid attribute value, which UniqueObject returns as text,
 * and FriendlyName borrows the label of the referenced class.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Specialized.Ontology.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class ContentClassChange : BaseCollectionItem
    {
        public static readonly string XmlNodeName = "ContentClassChange";
        
        /// <summary>
        /// Each value and collection receives this item as its owner. Since every setter is
        /// private, the constructor is the only place they are assigned.
        /// </summary>
        public ContentClassChange(bool newReadOnly = false)
            : base(XmlNodeName, newReadOnly)
        {
            ChangedClass = new ContentClassReferenceValue("ChangeGuid", "ChangeGuid", this, XmlStoragePlace.XmlAttribute);
            Globalization = new Globalization(this);
            Guid = new GuidAttributeValue(this);
            Icon = new SimpleStringValue("Icon", "Icon", this, XmlStoragePlace.XmlElement, string.Empty);
            IconSVG = new SimpleStringValue("IconSVG", "IconSVG", this, XmlStoragePlace.XmlElement, string.Empty);
            PropertyChanges = new PropertyChanges(this);
            Settings = new Settings("Settings", "Settings", this);
            RuntimeSettings = new Settings("RuntimeSettings", "RuntimeSettings", this);
        }


        public override string UniqueObject
        {
            get
            {
                return Guid.Value.ToString();
            }
        } 
        


        public ContentClassReferenceValue ChangedClass { get; private set; }
        public Globalization Globalization { get; private set; }
        public GuidAttributeValue Guid { get; private set; }
        public BaseTypedValue<string> Icon { get; private set; }
        public BaseTypedValue<string> IconSVG { get; private set; }
        public PropertyChanges PropertyChanges { get; private set; }
        public Settings Settings { get; private set; }
        public Settings RuntimeSettings { get; private set; }
        
        
        public override string FriendlyName
        {
            get
            {
                // When the reference is unset, Value is null and the name is null too. Otherwise
                // the referenced class supplies the label, for example "Content class Order" for a
                // class named Order.
                return ChangedClass.Value != null ? ChangedClass.Value.FriendlyName : null;
            }
        }
    }
}
