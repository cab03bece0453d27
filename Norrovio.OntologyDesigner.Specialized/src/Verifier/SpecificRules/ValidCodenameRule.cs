/*
 * Accepts a code name made of a letter or underscore followed by up to 199 letters, digits or
 * underscores, which is 1 to 200 ASCII characters. For example, "_x1" passes and "1x" fails.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Base.Verifier.Common;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	public class ValidCodenameRule<T> : ValueMatchesExpressionRule<T> where T : BaseObject
	{
		public ValidCodenameRule(Func<T, BaseTypedValue<string>> valueExtractor, string message, IssueLevels level = IssueLevels.Error)
			: base(valueExtractor, "^[a-zA-Z_][a-zA-Z0-9_]{0,199}$", message, level)
		{ }
	}
}
