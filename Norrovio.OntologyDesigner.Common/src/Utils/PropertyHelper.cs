/*
 * Finds the content class that owns a property by going from its parent collection, a Properties
 * list, to that list's parent.
 */
using System;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Utils {
    // The collection type, not the namespace Norrovio.OntologyDesigner.Common.Properties.
    using Properties = Norrovio.OntologyDesigner.Specialized.Ontology.Properties;

    public static class PropertyHelper {
        /// <summary>
        /// Throws InvalidOperationException when either link is missing or of another type, so
        /// callers get a ContentClass or an exception, never null.
        /// </summary>
        public static ContentClass GetParentClass(this Property property) {
            Properties properties = property.ParentCollection as Properties;
            if (properties == null) {
                throw new InvalidOperationException("Internal error: corrupted definition structure!");
            }

            ContentClass contentClass = properties.Parent as ContentClass;
            if (contentClass == null) {
                throw new InvalidOperationException("Internal error: corrupted definition structure!");
            }

            return contentClass;
        }
    }
}
