/*
 * Wraps a property class, possibly null, for display by its class name or (none). Unlike the
 * content class and enumeration wrappers, it holds no icon key. The shared Comparer puts the null
 * entry first and orders the rest by class name using the culture-sensitive string.Compare.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Data
{
    public class PropertyClassInfo
    {
        private class PropertyClassInfoComparer : IComparer<PropertyClassInfo>
        {
            public int Compare(PropertyClassInfo x, PropertyClassInfo y)
            {             
                // Two null entries compare equal; the mirrored checks return -1 and 1 so either
                // argument order agrees.
                if (x.PropertyClass == null)
                {
                    return (y.PropertyClass == null) ? 0 : -1;
                }
                if (y.PropertyClass == null)
                {
                    return 1;
                }
                return string.Compare(x.PropertyClass.ClassName.Value, y.PropertyClass.ClassName.Value);
            }
        }

        public string DisplayName
        {
            get
            {
                return PropertyClass == null ? "(none)" : PropertyClass.ClassName.Value;
            }
        }

        public PropertyClass PropertyClass { get; private set; }

        public static IComparer<PropertyClassInfo> Comparer { get; private set; }

        static PropertyClassInfo()
        {
            Comparer = new PropertyClassInfoComparer();
        }

        public PropertyClassInfo(PropertyClass propertyClass)
        {
            PropertyClass = propertyClass;
        }
    }
}
