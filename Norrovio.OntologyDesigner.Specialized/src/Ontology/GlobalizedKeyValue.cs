/*
 * One key in a set of globalized values, made of a Name plus a GlobalizedShortStrings collection
 * holding its texts.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class GlobalizedKeyValue : BaseCollectionItem
    {
        public static readonly string XmlNodeName = "Key";

        public GlobalizedKeyValue(bool readOnly = false) : base(XmlNodeName, readOnly)
        {
            Strings = new GlobalizedShortStrings(this);
            Name = new SimpleStringValue("Name", "Name", this);
        }

        /// <summary>
        /// The name identifies the key; if Name.Value is null, UniqueObject is null as well.
        /// </summary>
        public override string UniqueObject => Name.Value;
        public SimpleStringValue Name { get; private set; }
        public GlobalizedShortStrings Strings { get; private set; }
        public override string FriendlyName => "Globalized key value " + Name.Value;
    }
}
