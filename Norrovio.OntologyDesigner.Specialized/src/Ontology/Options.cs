/*
 * Options sub-item that creates its OData child, which in turn creates its Settings collection, so
 * building Options builds the whole chain.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class Options : Base.Ontology.BaseSubItem
    {
        public static readonly string XmlNodeName = "Options";

        public Options(Base.Ontology.BaseValueItemContainer newParent) : base(XmlNodeName, "Options", newParent)
        {
            OData = new OData(this);
        }

        public OData OData { get; private set; }
        public override string FriendlyName => "Options";
    }
}
