/*
 * Describes an integer data value. Its one extra member is an int default, created in the
 * constructor under the name Default with this item as owner.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class IntDataValue : BaseDataValue
    {
        public static readonly string XmlNodeName = "Integer";

        public IntDataValue(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            DefaultValue = new SimpleValue<int>("Default", "Default", this);
        }

        public BaseTypedValue<int> DefaultValue { get; private set; }
    }
}
