using System;
using System.Text.RegularExpressions;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier.Common
{
    /// <summary>
    /// Reports the extracted string value when it does not match the regular expression; an unset
    /// value counts as an empty string.
    /// </summary>
    public class ValueMatchesExpressionRule<T> : BaseValueRule<T, string> where T : BaseObject
    {
        private readonly Regex expression;

        public ValueMatchesExpressionRule(Func<T, BaseTypedValue<string>> valueExtractor, string expression, string message, IssueLevels level = IssueLevels.Error)
            : base(valueExtractor, message, level)
        {
            this.expression = new Regex(expression);
        }

        protected override bool IsFaulty(T instance, BaseTypedValue<string> value)
        {
            return !this.expression.IsMatch(value.Value ?? string.Empty);
        }
    }
}
