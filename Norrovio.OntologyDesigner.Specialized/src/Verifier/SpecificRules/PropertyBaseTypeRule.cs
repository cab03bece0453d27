/*
 * Warns on any property whose property class has the Relative or Relatives base class, and names
 * that base class in the message. Every other base class gives an empty list, and a property gets
 * at most one warning.
 */
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	public class PropertyBaseTypeRule : BaseRule<Property>
	{
		public override List<Issue> Verify(Property instance, VerificationContext context)
		{
			var result = new List<Issue>();
			PropertyBaseClassTypes[] risky = { PropertyBaseClassTypes.Relative, PropertyBaseClassTypes.Relatives };
			if (risky.Contains(instance.PropertyClassGuid.Value.BaseClass.Value))
			{
				result.Add(new Issue(instance, StringHelper.FillWith("It is strongly recommended not to use the {0} property base class.",
					instance.PropertyClassGuid.Value.BaseClass.Value), IssueLevels.Warning));
			}

			return result;
		}
	}
}
