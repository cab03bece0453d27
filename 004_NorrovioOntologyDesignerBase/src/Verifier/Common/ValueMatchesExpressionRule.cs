using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier.Common
{
    /// <summary>
    /// Reports the extracted string value when it does not match the regular expression; an unset
    /// value counts as an empty string.
    /// </summary>
    public class ValueMatchesExpressionRule<T> : BaseRule<T> where T : BaseObject
    {
        private readonly Func<T, BaseTypedValue<string>> valueExtractor;

        private readonly Regex expression;

        private readonly string message;

        private readonly IssueLevels level;

        public ValueMatchesExpressionRule(Func<T, BaseTypedValue<string>> valueExtractor, string expression, string message, IssueLevels level = IssueLevels.Error)
        {
            if (valueExtractor == null)
            {
                throw new ArgumentNullException("valueExtractor");
            }

            this.valueExtractor = valueExtractor;
            this.expression = new Regex(expression);
            this.message = message;
            this.level = level;
        }

        public override List<Issue> Verify(T instance, VerificationContext context)
        {
            List<Issue> issues = new List<Issue>();
            BaseTypedValue<string> value = this.valueExtractor(instance);

            if (!this.expression.IsMatch(value.Value ?? string.Empty))
            {
                issues.Add(new Issue(value, this.message, this.level));
            }

            return issues;
        }
    }
}
