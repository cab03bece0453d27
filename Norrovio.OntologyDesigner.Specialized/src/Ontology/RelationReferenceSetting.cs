/*
 * A setting holding one relation reference under the XML name Value; its element name,
 * RelationReference, is the same one the RelationReference item uses.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class RelationReferenceSetting : BaseSetting
    {
        public static readonly string XmlNodeName = "RelationReference";


        public RelationReferenceValue Value { get; private set; }

        public RelationReferenceSetting(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            Value = new RelationReferenceValue("Value", "Value", this);
        }
    }
}
