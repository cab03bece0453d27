/*
 * Models one content class of the ontology as an XML-backed item. The constructor builds every
 * value and child collection with the class itself as owner. Each value goes into an XML attribute
 * or a child element, as its XmlStoragePlace argument says. Identity comes from the inherited
 * Guid, which UniqueObject turns into text, and FriendlyName builds a display label from
 * ClassName. InheritGuid and ReplaceClass point at single other content classes, Interfaces holds
 * a set of such references, and Properties, InheritedPropertyChanges and the two Settings
 * collections hold nested content.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class ContentClass : BaseGuidItem
    {
        public static readonly string XmlNodeName = "ContentClass";

        /// <summary>
        /// newReadOnly is passed to the base item unchanged. All properties below have private
        /// setters, so these constructor assignments are the only place they are set.
        /// </summary>
        public ContentClass(bool newReadOnly = false)
            : base(XmlNodeName, newReadOnly)
        {
            ClassName = new SimpleStringValue("ClassName", "ClassName", this, XmlStoragePlace.XmlAttribute);
            ClassType = new SimpleValue<ContentClassTypes>("ClassType", "ClassType", this, XmlStoragePlace.XmlElement, ContentClassTypes.ContentClass);
            Globalization = new Globalization(this);
            Icon = new SimpleStringValue("Icon", "Icon", this, XmlStoragePlace.XmlElement, string.Empty);
            IconSVG = new SimpleStringValue("IconSVG", "IconSVG", this, XmlStoragePlace.XmlElement, string.Empty);
            InheritGuid = new ContentClassReferenceValue("InheritGuid", "InheritGuid", this, XmlStoragePlace.XmlElement);
            Interfaces = new ContentClassReferenceCollection("Interfaces", "Interfaces", this);
            Namespace = new SimpleStringValue("Namespace", "Namespace", this, XmlStoragePlace.XmlAttribute);
            Properties = new Properties(this);
            InheritedPropertyChanges = new InheritedPropertyChanges(this);
            PropertyPositions = new SimpleStringValue("PropertyPositions", "PropertyPositions", this, XmlStoragePlace.XmlElement, string.Empty);
            // Unlike InheritGuid, which is stored as an element, this reference is stored as an
            // attribute, under ReplaceClassGuid rather than the property's own name.
            ReplaceClass = new ContentClassReferenceValue("ReplaceClassGuid", "ReplaceClassGuid", this, XmlStoragePlace.XmlAttribute);
            // Settings and RuntimeSettings share one type and differ only in the name strings
            // passed in, which is what keeps them apart in the XML.
            Settings = new Settings("Settings", "Settings", this);
            RuntimeSettings = new Settings("RuntimeSettings", "RuntimeSettings", this);
            TableName = new SimpleStringValue("TableName", "TableName", this, XmlStoragePlace.XmlAttribute, string.Empty);
        }


        public override string UniqueObject
        {
            get
            {
                // Guid is declared on the base item, and its text form is the key, so two classes
                // with the same Guid give the same key.
                return Guid.Value.ToString();
            }
        } 



        public BaseTypedValue<string> ClassName { get; private set; }
        public BaseTypedValue<string> Namespace { get; private set; }
        public ContentClassReferenceValue ReplaceClass { get; private set; }
        public BaseTypedValue<string> TableName { get; private set; }

        public BaseTypedValue<ContentClassTypes> ClassType { get; private set; }
        public Globalization Globalization { get; private set; }
        public BaseTypedValue<string> Icon { get; private set; }
        public BaseTypedValue<string> IconSVG { get; private set; }
        public ContentClassReferenceValue InheritGuid { get; private set; }
        public ContentClassReferenceCollection Interfaces { get; private set; }
        public Properties Properties { get; private set; }
        public InheritedPropertyChanges InheritedPropertyChanges { get; private set; }
        public BaseTypedValue<string> PropertyPositions { get; private set; }
        public Settings Settings { get; private set; }
        public Settings RuntimeSettings { get; private set; }
        
        
        public override string FriendlyName
        {
            get
            {
                // Example: a ClassName of Order gives "Content class Order".
                return "Content class " + ClassName.Value;
            }
        }
    }
}
