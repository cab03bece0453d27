/*
 * Describes a boolean setting that holds one bool value. The value is created in the constructor
 * under the name Value with this setting as owner, and callers cannot replace it.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class BooleanSetting : BaseSetting
    {
        public static readonly string XmlNodeName = "Boolean";

        public BooleanSetting(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            Value = new SimpleValue<bool>("Value", "Value", this);
        }

        public BaseTypedValue<bool> Value { get; private set; }
    }
}
