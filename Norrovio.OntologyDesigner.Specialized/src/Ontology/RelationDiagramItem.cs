/*
 * A diagram item for relations that adds nothing to BaseDiagramItem beyond its element name,
 * RelationDiagramItem.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class RelationDiagramItem : BaseDiagramItem
    {
        public static string XmlNodeName = "RelationDiagramItem";

        public RelationDiagramItem(bool readOnly = false) : base(XmlNodeName, readOnly)
        {

        }
    }
}
