/*
 * Wraps a property, possibly null, for display as its owning class name and code name joined by a
 * dot. The owner is found by going from the property to its parent collection and then to that
 * collection's parent. The shared Comparer sorts by this display text, so after the null entry,
 * properties of one class sit together.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Data
{
    public class PropertyInfo
    {
        private class PropertyInfoComparer : IComparer<PropertyInfo>
        {
            public int Compare(PropertyInfo x, PropertyInfo y)
            {
                if (x.Property == null)
                {
                    return (y.Property == null) ? 0 : -1;
                }
                if (y.Property == null)
                {
                    return 1;
                }
                return string.Compare(x.DisplayName, y.DisplayName);

            }
        }

        /// <summary>
        /// Returns null when the property, its parent collection or that collection's parent is
        /// missing, and also when the parent is not a ContentClass.
        /// </summary>
        private ContentClass GetClass(Property property)
        {
            if (property == null)
            {
                return null;
            }
            if (property.ParentCollection != null && property.ParentCollection.Parent != null)
            {
                return property.ParentCollection.Parent as ContentClass;
            }
            return null;
        }

        public string DisplayName
        {
            get
            {
                if (Property == null)
                {
                    return "(none)";
                }
                var cls = GetClass(Property);
                if (cls != null)
                {
                    // A property Name in class Person yields Person.Name.
                    return StringHelper.FillWith("{0}.{1}", cls.ClassName.Value, Property.CodeName.Value);
                }
                else
                {
                    // A property whose owner cannot be resolved shows as (unknown).Name, so all
                    // such properties sort together by code name.
                    return StringHelper.FillWith("(unknown).{0}", Property.CodeName.Value);
                }   
            }
        }

        public string IconKey 
        {
            get
            {
                // A null property still gets the generic PropertyIcon key, so list templates have
                // an icon to show.
                return Property == null ? "PropertyIcon" : ImageUtils.GeneratePropertyIconKey(Property);
            }
        }

        public Property Property { get; private set; }

        public static IComparer<PropertyInfo> Comparer { get; private set; }

        static PropertyInfo()
        {
            Comparer = new PropertyInfoComparer();
        }

        public PropertyInfo(Property property)
        {
            Property = property;
        }
    }
}
