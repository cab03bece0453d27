/*
 * Wraps an enumeration, possibly null, for display by its code name or (none), with the fixed
 * EnumerationIcon key. The shared Comparer sorts the null entry before all others and the rest by
 * code name with the culture-sensitive string.Compare.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Common.Data
{
    public class EnumerationInfo
    {
        private class EnumerationInfoComparer : IComparer<EnumerationInfo>
        {
            public int Compare(EnumerationInfo x, EnumerationInfo y)
            {
                // Two null entries compare equal, and a null entry sorts below any non-null one
                // from either side, which keeps the ordering consistent.
                if (x.Enumeration == null)
                {
                    return (y.Enumeration == null) ? 0 : -1;
                }
                if (y.Enumeration == null)
                {
                    return 1;
                }
                return string.Compare(x.Enumeration.CodeName.Value, y.Enumeration.CodeName.Value);
            }
        }

        public string DisplayName
        {
            get
            {
                return Enumeration == null ? "(none)" : Enumeration.CodeName.Value;
            }
        }

        public string IconKey { get; private set; }

        public Enumeration Enumeration { get; private set; }

        public static IComparer<EnumerationInfo> Comparer { get; private set; }

        static EnumerationInfo()
        {
            Comparer = new EnumerationInfoComparer();
        }

        public EnumerationInfo(Enumeration enumeration)
        {
            Enumeration = enumeration;
            IconKey = "EnumerationIcon";
        }
    }
}
