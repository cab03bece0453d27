/*
 * Sub-item that groups OData options. It owns one Settings collection, created in the constructor
 * with this sub-item as parent and with Settings as both name arguments.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class OData : BaseSubItem
    {
        public static readonly string XmlNodeName = "OData";

        public OData(Base.Ontology.BaseValueItemContainer newParent) : base(XmlNodeName, "OData", newParent)
        {
            Settings = new Settings("Settings", "Settings", this);
        }

        public Settings Settings { get; private set; }
        public override string FriendlyName => "OData";
    }
}
