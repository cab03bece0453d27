/*
 * A setting whose value is a list of property references, held in a PropertyReferenceCollection
 * under the XML name Properties.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class PropertyReferencesSetting : BaseSetting
    {
        public static readonly string XmlNodeName = "PropertyReferences";

        public PropertyReferenceCollection Properties { get; private set; }

        public PropertyReferencesSetting(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            Properties = new PropertyReferenceCollection("Properties", this);
        }
    }
}
