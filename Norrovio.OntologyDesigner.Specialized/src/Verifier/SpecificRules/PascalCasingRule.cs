/*
 * Checks a string value against ^[A-Z][a-zA-Z0-9]*$, so "MyClass2" passes while "myClass" or
 * "My_Class" fail; the level defaults to Info.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Base.Verifier.Common;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
    public class PascalCasingRule<T> : ValueMatchesExpressionRule<T> where T : BaseObject
    {
        public PascalCasingRule(System.Func<T, BaseTypedValue<string>> valueExtractor, string message, IssueLevels level = IssueLevels.Info) : base(valueExtractor, "^[A-Z][a-zA-Z0-9]*$", message, level)
        {
        }
    }
}
