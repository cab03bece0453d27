/*
 * Presents a DateTimeDataValue's default as a number in a chosen time unit. The constructor picks
 * the unit from the stored default with TimeSpanHelper and converts the default into it. After
 * that, both the Value and Unit setters write the number and unit back into the model through
 * TimeSpanHelper.FromUnit.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies
{
    public class DateTimeDataValueProxy : BaseDataValueProxy
    {
        public DateTimeDataValueProxy(DateTimeDataValue dataValue, bool enabled)
            : base(enabled)
        {
            ObjectHelper.CheckNotNull(dataValue, "dataValue");
            this.dataValue = dataValue;
            this.timeUnit = TimeSpanHelper.ChooseUnit(dataValue.DefaultValue.Value);
            this.value = TimeSpanHelper.ToUnit(dataValue.DefaultValue.Value, this.timeUnit);
        }
        private DateTimeDataValue dataValue;
        public override string Name { get { return dataValue.Name.Value; } set { dataValue.Name.Value = value; OnPropertyChanged("Name"); } }
        private double value;
        public double Value { get { return value; } set { this.value = value; dataValue.DefaultValue.Value = TimeSpanHelper.FromUnit(timeUnit, this.value); OnPropertyChanged("Value"); } }
        public bool Indexed { get { return dataValue.Indexed.Value; } set { dataValue.Indexed.Value = value; OnPropertyChanged("Indexed"); } }
        private TimeUnits timeUnit;

        /// <summary>
        /// The number is kept and read again in the new unit, so changing the unit changes the
        /// stored default. For example, a Value of 5 stays 5 but now counts the new unit.
        /// </summary>
        public TimeUnits Unit { get { return this.timeUnit; } set { this.timeUnit = value; dataValue.DefaultValue.Value = TimeSpanHelper.FromUnit(timeUnit, this.value); OnPropertyChanged("Unit"); } }

        public override string Key { get { return dataValue.Key.Value; } }
    }
}
