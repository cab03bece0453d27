using System;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier.Common
{
    /// <summary>
    /// Reports the extracted string value when it is unset, empty or only white space.
    /// </summary>
    public class NotEmptyStringValueRule<T> : BaseValueRule<T, string> where T : BaseObject
    {
        public NotEmptyStringValueRule(Func<T, BaseTypedValue<string>> valueExtractor, string message, IssueLevels level = IssueLevels.Error)
            : base(valueExtractor, message, level)
        {
        }

        protected override bool IsFaulty(T instance, BaseTypedValue<string> value)
        {
            return string.IsNullOrWhiteSpace(value.Value);
        }
    }
}
