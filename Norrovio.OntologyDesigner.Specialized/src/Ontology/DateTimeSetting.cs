/*
 * Describes a date-time setting with one System.DateTime value. The value is created in the
 * constructor under the name Value with this setting as owner.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class DateTimeSetting : BaseSetting
    {
        public static readonly string XmlNodeName = "DateTime";

        public DateTimeSetting(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            Value = new SimpleValue<System.DateTime>("Value", "Value", this);
        }

        public BaseTypedValue<System.DateTime> Value { get; private set; }
    }
}
