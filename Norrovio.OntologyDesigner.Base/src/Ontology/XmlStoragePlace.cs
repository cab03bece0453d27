namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// Where a simple value is kept in its owner's XML element. The Xml* names are aliases, so code
    /// that switches on Attribute and Element sees them too.
    /// </summary>
    public enum XmlStoragePlace
    {
        /// <summary>An attribute of the owner element.</summary>
        Attribute = 0,
        Attributes = Attribute,
        XmlAttribute = Attribute,
        /// <summary>The first child element with the value's name, holding the text.</summary>
        Element = 1,
        XmlElement = Element,
        /// <summary>The owner element's own direct text.</summary>
        BodyText = 2,
        /// <summary>A child element with the text in a CDATA section.</summary>
        InlineXml = 3,
        /// <summary>Kept like Element.</summary>
        MainDocument = 4,
        /// <summary>Kept like Element.</summary>
        NewDocument = 5
    }
}
