/*
 * Describes a date-time data value whose default is held as a System.TimeSpan, whereas
 * DateTimeSetting holds a System.DateTime.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class DateTimeDataValue : BaseDataValue
    {
        public static readonly string XmlNodeName = "DateTime";

        public DateTimeDataValue(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            DefaultValue = new SimpleValue<System.TimeSpan>("Default", "Default", this);
        }

        public BaseTypedValue<System.TimeSpan> DefaultValue { get; private set; }
    }
}
