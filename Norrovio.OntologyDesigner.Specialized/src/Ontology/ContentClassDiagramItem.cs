/*
 * Diagram item kind for content classes that adds nothing to BaseDiagramItem beyond its node name.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class ContentClassDiagramItem : BaseDiagramItem
    {
        public static string XmlNodeName = "ContentClassDiagramItem";

        public ContentClassDiagramItem(bool readOnly = false) : base(XmlNodeName, readOnly)
        {
        }
    }
}
