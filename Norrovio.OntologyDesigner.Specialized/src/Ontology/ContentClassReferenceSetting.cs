/*
 * A setting that holds one reference to a content class, stored as the Value attribute of a
 * ContentClassReference node.
 */
using System.Xml;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class ContentClassReferenceSetting : BaseSetting
    {
        public static readonly string XmlNodeName = "ContentClassReference";
        
        public ContentClassReferenceSetting(bool newReadOnly = false)
            : base(XmlNodeName, newReadOnly)
        {
            // This setting is passed as the reference's owner, and the private setter keeps this
            // instance in place for the setting's lifetime.
            Value = new ContentClassReferenceValue("Value", "Value", this, XmlStoragePlace.XmlAttribute);
        }


        public ContentClassReferenceValue Value { get; private set; }
    }
}
