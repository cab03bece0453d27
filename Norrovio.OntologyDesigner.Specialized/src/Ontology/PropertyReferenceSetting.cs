/*
 * A setting whose value is a single property reference, stored under the XML name Value next to
 * the inherited Key and Type.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class PropertyReferenceSetting : BaseSetting
    {
        public static readonly string XmlNodeName = "PropertyReference";


        public PropertyReferenceValue Value { get; private set; }

        public PropertyReferenceSetting(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            Value = new PropertyReferenceValue("Value", "Value", this);
        }
    }
}
