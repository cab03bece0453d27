/*
 * Verifies one value: the extractor picks it from the object, and the derived IsFaulty decides
 * whether it is faulty. At most one issue results, and it refers to the value object, not the
 * verified instance.
 */
using System;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier.Common
{
    /// <summary>
    /// Reports the value extracted from the verified object, with the rule's message and level,
    /// when the derived rule finds it faulty.
    /// </summary>
    public abstract class BaseValueRule<T, TValue> : BaseRule<T> where T : BaseObject
    {
        private readonly string message;

        private readonly IssueLevels level;

        /// <summary>
        /// Only the extractor is checked for null. The message and level are stored as given and
        /// copied into each issue.
        /// </summary>
        protected BaseValueRule(Func<T, BaseTypedValue<TValue>> valueExtractor, string message, IssueLevels level)
        {
            if (valueExtractor == null)
            {
                throw new ArgumentNullException("valueExtractor");
            }

            this.ValueExtractor = valueExtractor;
            this.message = message;
            this.level = level;
        }

        /// <summary>
        /// Protected so that derived rules can extract the same value from other objects, as
        /// UniqueValueRule does for its candidates.
        /// </summary>
        protected Func<T, BaseTypedValue<TValue>> ValueExtractor { get; private set; }

        /// <summary>
        /// Receives the extracted value as it is, with no null check.
        /// </summary>
        protected abstract bool IsFaulty(T instance, BaseTypedValue<TValue> value);

        public override List<Issue> Verify(T instance, VerificationContext context)
        {
            List<Issue> issues = new List<Issue>();
            BaseTypedValue<TValue> value = this.ValueExtractor(instance);

            if (this.IsFaulty(instance, value))
            {
                issues.Add(new Issue(value, this.message, this.level));
            }

            return issues;
        }
    }
}
