using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies
{
    /// <summary>
    /// Defines a helper class for time-related operations
    /// </summary>
    public static class TimeSpanHelper
    {
        /// <summary>
        /// Gets a TimeSpan for a specific unit
        /// </summary>
        public static TimeSpan FromUnit(TimeUnits unit, double value)
        {
            switch (unit)
            {
                case TimeUnits.Seconds:
                    return TimeSpan.FromSeconds(value);

                case TimeUnits.Minutes:
                    return TimeSpan.FromMinutes(value);

                case TimeUnits.Hours:
                    return TimeSpan.FromHours(value);

                case TimeUnits.Days:
                    return TimeSpan.FromDays(value);

                case TimeUnits.Weeks:
                    return TimeSpan.FromDays(value * 7.0);

                case TimeUnits.Months:
                    return TimeSpan.FromDays(value * 30.0);

                case TimeUnits.Years:
                    return TimeSpan.FromDays(value * 365.0);
            }

            throw new InvalidEnumArgumentException("Unsupported time unit!");
        }

        /// <summary>
        /// Gets a time-span value in given units
        /// </summary>
        public static double ToUnit(TimeSpan timeSpan, TimeUnits unit)
        {
            switch (unit)
            {
                case TimeUnits.Seconds:
                    return timeSpan.TotalSeconds;

                case TimeUnits.Minutes:
                    return timeSpan.TotalMinutes;

                case TimeUnits.Hours:
                    return timeSpan.TotalHours;

                case TimeUnits.Days:
                    return timeSpan.TotalDays;

                case TimeUnits.Weeks:
                    return timeSpan.TotalDays / 7.0;

                case TimeUnits.Months:
                    return timeSpan.TotalDays / 30.0;

                case TimeUnits.Years:
                    return timeSpan.TotalDays / 365.0;
            }

            throw new InvalidEnumArgumentException("Unsupported time unit!");
        }

        /// <summary>
        /// Picks the optimal time unit for given timespan
        /// </summary>
        public static TimeUnits ChooseUnit(TimeSpan timeSpan)
        {
            TimeUnits[] units = (TimeUnits[])Enum.GetValues(typeof(TimeUnits));
            TimeUnits candidate = TimeUnits.Seconds;
            double candidateValue = ToUnit(timeSpan, TimeUnits.Seconds);

            foreach (TimeUnits unit in units)
            {
                double value = ToUnit(timeSpan, unit);
                if ((value > 1.0) && (value < candidateValue))
                {
                    candidate = unit;
                }
            }

            return candidate;
        }
    }

    /// <summary>
    /// Represents a proxy for flags values
    /// </summary>
    public class EnumFlagsDataValueProxy : BaseDataValueProxy
    {
        private readonly EnumFlagsDataValue dataValue;

        /// <summary>
        /// Shrinking drops slots from the end. Growing numbers the new slots one past the highest
        /// existing "Slot_N" suffix, so slots Slot_0 and Slot_3 lead to a new Slot_4. Other
        /// suffixes are ignored, and if every existing suffix is non-matching, numbering starts
        /// at Slot_0.
        /// </summary>
        private void SetSlotCount(int value)
        {
            if ((value < 0) || (value > 6))
            {
                throw new ArgumentOutOfRangeException("value");
            }

            // Remove
            while (value < dataValue.EnumFlagEntries.Count)
            {
                dataValue.EnumFlagEntries.RemoveAt(dataValue.EnumFlagEntries.Count - 1);
            }

            // Add
            if (value > dataValue.EnumFlagEntries.Count)
            {
                // Find the next free slot number
                int newSlotNumber = dataValue.EnumFlagEntries.Count == 0 ? 0 : 
                                    dataValue.EnumFlagEntries
                                             .Select(e => e.Suffix.Value)
                                             .Where(n => Regex.IsMatch(n, @"^Slot_[0-9]+$"))
                                             .Select(n => Convert.ToInt32(n.Substring(5)))
                                             .DefaultIfEmpty(-1)
                                             .Max() + 1;

                // Add each missing slot with indices
                while (value > dataValue.EnumFlagEntries.Count)
                {
                    EnumFlagEntry entry = new EnumFlagEntry(false);
                    entry.Suffix.Value = "Slot_" + newSlotNumber++;

                    dataValue.EnumFlagEntries.Add(entry);
                }
            }

            // SupportedEntries is derived from the slot count, so it must be re-notified after any
            // resize.
            OnPropertyChanged("SupportedEntries");
        }

        public EnumFlagsDataValueProxy(EnumFlagsDataValue dataValue, bool enabled) : base(enabled)
        {
            ObjectHelper.CheckNotNull(dataValue, "dataValue");

            this.dataValue = dataValue;
        }

        /// <summary>
        /// Gets or sets data type name
        /// </summary>
        public override string Name
        {
            get { return dataValue.Name.Value; }
            set
            {
                dataValue.Name.Value = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets number of slots
        /// </summary>
        public int Slots
        {
            get { return dataValue.EnumFlagEntries.Count; }
            set { SetSlotCount(value); }
        }

        /// <summary>
        /// Gets a number of supported entries
        /// </summary>
        public int SupportedEntries
        {
            // Each slot holds 32 flags: 3 slots give 96 entries.
            get { return dataValue.EnumFlagEntries.Count * 32; }
        }

        /// <summary>
        /// Gets or sets whether data type is indexed
        /// </summary>
        public bool Indexed
        {
            get { return dataValue.Indexed.Value; }
            set
            {
                dataValue.Indexed.Value = value;
                OnPropertyChanged("Indexed");
            }
        }

        public override string Key
        {
            get { return dataValue.Key.Value; }
        }
    }
}
