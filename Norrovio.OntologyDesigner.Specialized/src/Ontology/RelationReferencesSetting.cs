/*
 * A setting whose value is a list of relation references, kept in a RelationReferenceCollection
 * under the XML name Relations.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class RelationReferencesSetting : BaseSetting
    {
        public static readonly string XmlNodeName = "RelationReferences";

        public RelationReferenceCollection Relations { get; private set; }

        public RelationReferencesSetting(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            Relations = new RelationReferenceCollection("Relations", this);
        }
    }
}
