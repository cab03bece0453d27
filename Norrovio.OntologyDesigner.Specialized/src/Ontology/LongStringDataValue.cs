/*
 * Describes a long-string data value whose default is a SimpleStringValue. The default is exposed
 * through the broader BaseTypedValue<string> type and created with this item as owner.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class LongStringDataValue : BaseDataValue
    {
        public static readonly string XmlNodeName = "LongString";

        public LongStringDataValue(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            DefaultValue = new SimpleStringValue("Default", "Default", this);
        }

        public BaseTypedValue<string> DefaultValue { get; private set; }
    }
}
