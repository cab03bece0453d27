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
    public class UniqueValueRule<T, TValue> : BaseRule<T> where T : BaseObject
    {
        private readonly Func<T, IEnumerable<T>> candidatesProvider;

        private readonly Func<T, BaseTypedValue<TValue>> valueExtractor;

        private readonly string message;

        private readonly IssueLevels level;

        public UniqueValueRule(Func<T, IEnumerable<T>> candidatesProvider, Func<T, BaseTypedValue<TValue>> valueExtractor, string message, IssueLevels level = IssueLevels.Error)
        {
            if (candidatesProvider == null)
            {
                throw new ArgumentNullException("candidatesProvider");
            }

            if (valueExtractor == null)
            {
                throw new ArgumentNullException("valueExtractor");
            }

            this.candidatesProvider = candidatesProvider;
            this.valueExtractor = valueExtractor;
            this.message = message;
            this.level = level;
        }

        public override List<Issue> Verify(T instance, VerificationContext context)
        {
            List<Issue> issues = new List<Issue>();
            BaseTypedValue<TValue> value = this.valueExtractor(instance);

            if (this.candidatesProvider(instance).Any(c => !ReferenceEquals(c, instance) && EqualityComparer<TValue>.Default.Equals(this.valueExtractor(c).Value, value.Value)))
            {
                issues.Add(new Issue(value, this.message, this.level));
            }

            return issues;
        }
    }
}
