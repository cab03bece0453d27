using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	/// <summary>
	/// Flags an enum flags data value whose entries share a suffix, and every other data value kind
	/// passes.
	/// </summary>
	public class UniqueSlotNamesRule : BaseRule<BaseDataValue>
	{
		public override List<Issue> Verify(BaseDataValue instance, VerificationContext context)
		{
			var result = new List<Issue>();
			
			if(instance is EnumFlagsDataValue)
			{
				var value = instance as EnumFlagsDataValue;
				// The number of distinct suffixes is compared with the number of entries: suffixes
				// a, b, a give 2 against 3. Any number of repeats yields just one error.
				if (value.EnumFlagEntries.Select(e => e.Suffix.Value).Distinct().Count() != value.EnumFlagEntries.Count())
				{
					result.Add(new Issue(instance, "All slot entries should have internally unique identifiers. Reset slots through 0 to re-generate internal slot names.", IssueLevels.Error));
				}
			}

			return result;
		}
	}
}
