using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	public class PropertyClassNotNullRule : BaseRule<Property>
	{
		public override List<Issue> Verify(Property instance, VerificationContext context)
		{
			List<Issue> issues = new List<Issue>();
			// DataValuesValidRule checks the same, but ConsequentRules stops at this rule first, so
			// the error is reported once.
			if (instance.PropertyClassGuid.Value == null)
			{
				issues.Add(new Issue(instance, "Property does not have its property class set!", IssueLevels.Error));
			}
			return issues;
		}
	}
}
