/*
 * Describes a floating-point data value. Its one extra member is a float default, built in the
 * constructor under the name Default with this item as owner.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class FloatDataValue : BaseDataValue
    {
        public static readonly string XmlNodeName = "Float";

        public FloatDataValue(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            DefaultValue = new SimpleValue<float>("Default", "Default", this);
        }

        public BaseTypedValue<float> DefaultValue { get; private set; }
    }
}
