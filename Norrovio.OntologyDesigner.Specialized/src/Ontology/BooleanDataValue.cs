/*
 * Describes a boolean data value. Its one extra member is a bool default, built in the constructor
 * under the name Default with this item as owner.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class BooleanDataValue : BaseDataValue
    {
        public static readonly string XmlNodeName = "Boolean";

        public BooleanDataValue(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            DefaultValue = new SimpleValue<bool>("Default", "Default", this);
        }

        public BaseTypedValue<bool> DefaultValue { get; private set; }
    }
}
