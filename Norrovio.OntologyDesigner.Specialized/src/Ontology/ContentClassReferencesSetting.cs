/*
 * A setting that holds a collection of content class references named Classes, the many-valued
 * counterpart of ContentClassReferenceSetting.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class ContentClassReferencesSetting : BaseSetting
    {
        public static readonly string XmlNodeName = "ContentClassReferences";
        
        public ContentClassReferencesSetting(bool newReadOnly = false)
            : base(XmlNodeName, newReadOnly)
        {
            Classes = new ContentClassReferenceCollection("Classes", "Classes", this);
        }


        public ContentClassReferenceCollection Classes { get; private set; }
    }
}
