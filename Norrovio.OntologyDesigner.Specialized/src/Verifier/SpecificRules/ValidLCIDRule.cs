/*
 * Reports an object whose integer LCID value belongs to no specific culture known to the runtime.
 * The constructor stores the value extractor, the message and the issue level. Verify reads the
 * value and searches CultureInfo for a culture with that LCID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	public class ValidLCIDRule<T> : BaseRule<T> where T : BaseObject
	{
		public ValidLCIDRule(Func<T, BaseTypedValue<int>> valueExtractor, string message, IssueLevels level = IssueLevels.Error)
		{
			ObjectHelper.CheckNotNull(valueExtractor, "valueExtractor");
			this.valueExtractor = valueExtractor;
			this.message = message;
			this.level = level;
		}

		public override List<Issue> Verify(T instance, VerificationContext context)
		{
			var result = new List<Issue>();
			var lcid = valueExtractor(instance).Value;
			// Only specific cultures count, so a neutral culture's LCID fails while 1033 (en-US)
			// passes. The culture list comes from the runtime's culture data.
			if (CultureInfo.GetCultures(CultureTypes.SpecificCultures).Where(ci => ci.LCID == lcid).FirstOrDefault() == null)
			{
				// The issue is attached to the extracted value object, not to the instance that
				// owns it.
				result.Add(new Issue(valueExtractor(instance), message, level));
			}
			return result;
		}

		private Func<T, BaseTypedValue<int>> valueExtractor;

		private string message;

		private IssueLevels level;
	}
}
