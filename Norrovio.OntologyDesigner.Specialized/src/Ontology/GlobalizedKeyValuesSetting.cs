/*
 * Setting that holds a whole table of globalized keys in a GlobalizedKeyValues collection, created
 * with this setting as its parent.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class GlobalizedKeyValuesSetting : BaseSetting
    {
        public static readonly string XmlNodeName = "GlobalizedKeyValues";

        public GlobalizedKeyValuesSetting(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            KeyValues = new GlobalizedKeyValues(this);
        }

        public GlobalizedKeyValues KeyValues { get; private set; }
    }
}
