/*
 * Finds the enumeration that owns a value, going from the value's parent collection, which must be
 * an EnumerationValues, to that collection's parent, which must be an Enumeration; a missing link
 * or one of another type throws InvalidOperationException.
 */
using System;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Utils {
    public static class EnumerationValueHelper {
        public static Enumeration GetParentEnumeration(this EnumerationValue enumerationValue) {
            EnumerationValues enumerationValues = enumerationValue.ParentCollection as EnumerationValues;
            if (enumerationValues == null) {
                throw new InvalidOperationException("Internal error: corrupted definition structure!");
            }

            Enumeration enumeration = enumerationValues.Parent as Enumeration;
            if (enumeration == null) {
                throw new InvalidOperationException("Internal error: corrupted definition structure!");
            }

            return enumeration;
        }
    }
}
