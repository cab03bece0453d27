/*
 * A script referred to only by an Id string, with no source or path of its own. Its friendly name
 * is the prefix followed by that id.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class InternalScript : BaseScript
    {
        public static readonly string XmlNodeName = "InternalScript";

        public InternalScript(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            Id = new SimpleStringValue("Id", "Id", this);
        }

        public SimpleStringValue Id { get; private set; }

        public override string FriendlyName => "Internal script " + Id.Value;
    }
}
