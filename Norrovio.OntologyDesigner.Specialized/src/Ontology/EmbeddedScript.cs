/*
 * A script whose source text is held in the model itself, as a Name plus a Source value.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class EmbeddedScript : BaseScript
    {
        public static readonly string XmlNodeName = "EmbeddedScript";

        public EmbeddedScript(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            Name = new SimpleStringValue("Name", "Name", this);
            // Unlike Name, Source is given XmlStoragePlace.InlineXml as its storage place.
            Source = new SimpleStringValue("Source", "Source", this, XmlStoragePlace.InlineXml);
        }

        public SimpleStringValue Name { get; private set; }
        public SimpleStringValue Source { get; private set; }

        /// <summary>
        /// If Name.Value is null, the result is the prefix with its trailing space, since string
        /// concatenation treats null as empty.
        /// </summary>
        public override string FriendlyName => "Embedded script " + Name.Value;
    }
}
