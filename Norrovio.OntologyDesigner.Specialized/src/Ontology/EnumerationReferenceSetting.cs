/*
 * Setting whose single Value points at an enumeration through an EnumerationReferenceValue rather
 * than holding a plain typed value. The value is created at construction with this setting as
 * owner.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class EnumerationReferenceSetting : BaseSetting
    {
        public static readonly string XmlNodeName = "EnumerationReference";

        public EnumerationReferenceSetting(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            Value = new EnumerationReferenceValue ("Value", "Value", this);
        }

        public EnumerationReferenceValue Value { get; private set; }
    }
}
