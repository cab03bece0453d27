/*
 * Warns when a content class, together with every class it inherits from, has more than 200
 * properties marked LoadByDefault. Properties are first gathered along the InheritGuid chain and
 * then counted in one pass, so inherited properties weigh the same as the class's own.
 */
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	public class PropertiesLoadByDefaultRule : BaseRule<ContentClass>
	{
		public override List<Issue> Verify(ContentClass instance, VerificationContext context) {
			var result = new List<Issue>();

			var allProps = new List<Property>();
			// Walks up the InheritGuid chain until a class has no base, or until the chain points
			// back to a class already visited.
			var visited = new HashSet<ContentClass>();
			for (ContentClass cur = instance; cur != null && visited.Add(cur); cur = cur.InheritGuid.Value) {
				allProps.AddRange(cur.Properties);
			}

			// Only properties whose LoadByDefault value is true add one to the count.
			int defaultPropsCount = allProps.Aggregate(0, (count, prop) => count + (prop.LoadByDefault.Value ? 1 : 0));
			// The limit is strict: exactly 200 passes, while 201 gives one warning that carries
			// the count.
			if (defaultPropsCount > 200) {
				result.Add(new Issue(instance, 
					StringHelper.FillWith("Class with its base classes contains {0} properties, which are loaded by default. This may reduce performance if more than 1000 elements are loaded from the database.", defaultPropsCount), 
					IssueLevels.Warning));
			}

			return result;
		}

	}
}
