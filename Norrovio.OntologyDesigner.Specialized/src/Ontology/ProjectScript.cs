/*
 * A script identified by a Name and a Path value, both created with the script as owner.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class ProjectScript : BaseScript
    {
        public static readonly string XmlNodeName = "ProjectScript";

        public ProjectScript(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            Name = new SimpleStringValue("Name", "Name", this);
            // Unlike Name, Path is given XmlStoragePlace.InlineXml as its storage place.
            Path = new SimpleStringValue("Path", "Path", this, XmlStoragePlace.InlineXml);
        }

        public SimpleStringValue Name { get; private set; }
        public SimpleStringValue Path { get; private set; }

        /// <summary>
        /// If Name.Value is null, the result is only the prefix, since string concatenation treats
        /// null as empty.
        /// </summary>
        public override string FriendlyName => "Project script " + Name.Value;
    }
}
