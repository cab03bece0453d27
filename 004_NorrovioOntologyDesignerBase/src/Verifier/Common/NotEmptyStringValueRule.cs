using System;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier.Common
{
    /// <summary>
    /// Reports the extracted string value when it is unset, empty or only white space.
    /// </summary>
    public class NotEmptyStringValueRule<T> : BaseRule<T> where T : BaseObject
    {
        private readonly Func<T, BaseTypedValue<string>> valueExtractor;

        private readonly string message;

        private readonly IssueLevels level;

        public NotEmptyStringValueRule(Func<T, BaseTypedValue<string>> valueExtractor, string message, IssueLevels level = IssueLevels.Error)
        {
            if (valueExtractor == null)
            {
                throw new ArgumentNullException("valueExtractor");
            }

            this.valueExtractor = valueExtractor;
            this.message = message;
            this.level = level;
        }

        public override List<Issue> Verify(T instance, VerificationContext context)
        {
            List<Issue> issues = new List<Issue>();
            BaseTypedValue<string> value = this.valueExtractor(instance);

            if (string.IsNullOrWhiteSpace(value.Value))
            {
                issues.Add(new Issue(value, this.message, this.level));
            }

            return issues;
        }
    }
}
