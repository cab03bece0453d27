/*
 * A uniqueness check of an extracted value against candidates supplied per instance. The verified
 * object itself is skipped by reference, so it may appear among its own candidates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier.Common
{
    /// <summary>
    /// Reports the extracted value when another of the candidates (the object itself excluded)
    /// holds an equal value.
    /// </summary>
    public class UniqueValueRule<T, TValue> : BaseValueRule<T, TValue> where T : BaseObject
    {
        private readonly Func<T, IEnumerable<T>> candidatesProvider;

        public UniqueValueRule(Func<T, IEnumerable<T>> candidatesProvider, Func<T, BaseTypedValue<TValue>> valueExtractor, string message, IssueLevels level = IssueLevels.Error)
            : base(valueExtractor, message, level)
        {
            if (candidatesProvider == null)
            {
                throw new ArgumentNullException("candidatesProvider");
            }

            this.candidatesProvider = candidatesProvider;
        }

        protected override bool IsFaulty(T instance, BaseTypedValue<TValue> value)
        {
            // Uses the default equality for TValue, so strings compare case-sensitively. Example:
            // with values "A", "A" and "B", both "A" objects are reported and "B" is not.
            return this.candidatesProvider(instance).Any(c => !ReferenceEquals(c, instance) && EqualityComparer<TValue>.Default.Equals(this.ValueExtractor(c).Value, value.Value));
        }
    }
}
