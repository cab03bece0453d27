/*
 * Verifies that a content class's replace class, when one is set, appears among its ancestors.
 * GetHierarchy collects those ancestors by following InheritGuid links upward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	public class ClassReplaceRule : BaseRule<ContentClass>
	{
		private IEnumerable<ContentClass> GetHierarchy(ContentClass @class)
		{
			List<ContentClass> result = new List<ContentClass>();
			@class = @class.InheritGuid.Value;
			// Stopping at a class already collected ends an inheritance cycle. For example, A
			// inherits B inherits A collects B and A and then stops instead of looping forever.
			while (@class != null && !result.Contains(@class))
			{
				result.Add(@class);
				@class = @class.InheritGuid.Value;
			}

			return result;
		}

		public override List<Issue> Verify(ContentClass instance, VerificationContext context)
		{
			List<Issue> issues = new List<Issue>();
			if (instance.ReplaceClass.Value != null)
			{
				if (!GetHierarchy(instance).Contains(instance.ReplaceClass.Value))
				{
					issues.Add(new Issue(instance, "Invalid replace class. Replace class must be in the inheritance tree.", IssueLevels.Error));
				}

			}

			return issues;
		}
	}
}
