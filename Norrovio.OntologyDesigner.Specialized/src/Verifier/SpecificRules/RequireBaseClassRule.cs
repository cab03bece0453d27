/*
 * Requires each content class to name a base class through InheritGuid, except two classes
 * identified by fixed GUIDs.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Base.Verifier.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	public class RequireBaseClassRule : BaseRule<ContentClass>
	{
		public override List<Issue> Verify(ContentClass instance, VerificationContext context)
		{
			var result = new List<Issue>();
			// A class with no base raises an error unless its Guid equals one of the two literals,
			// and a class that has a base always passes.
			if (instance.InheritGuid.Value == null && instance.Guid.Value != new System.Guid("202372f4-8e04-4f51-b7c9-13553a307b85") && instance.Guid.Value != new System.Guid("b33221a7-1628-4016-b77b-eadf85d02bc3"))
			{
				result.Add(new Issue(instance, "Content class must have base class set!", IssueLevels.Error));
			}

			return result;
		}
	}
}
