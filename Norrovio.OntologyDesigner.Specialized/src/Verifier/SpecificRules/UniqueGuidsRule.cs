/*
 * Reports each GUID attribute value that appears more than once anywhere within a definition.
 * InternalVerify walks the definition recursively through its values, its sub-items and its
 * collection elements. One dictionary of first owners and one issue list are shared across the
 * whole walk.
 */
using System;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	public class UniqueGuidsRule : BaseRule<Definition>
	{
		/// <summary>
		/// data maps each GUID to the item where it was first seen, and issues collects the results
		/// for the whole tree.
		/// </summary>
		private void InternalVerify(BaseValueItemContainer item, Dictionary<Guid, BaseObject> data, List<Issue> issues)
		{
			foreach (BaseValue val in item.Values)
			{
				if (val is GuidAttributeValue)
				{
					var guidValue = (val as GuidAttributeValue).Value;
					// A repeat adds two errors, one on the first owner and one on the current
					// item, each naming the other object. A GUID seen three times gives four
					// issues, because each later occurrence is compared with the first owner only.
					if (data.ContainsKey(guidValue))
					{
						issues.Add(new Issue(data[guidValue], StringHelper.FillWith("Duplicate GUID found. First object: {0}", item.FriendlyName), IssueLevels.Error));
						issues.Add(new Issue(item, StringHelper.FillWith("Duplicate GUID found. Second object: {0}", data[guidValue].FriendlyName), IssueLevels.Error));
					}
					else {
						// Only the first owner is stored, so later duplicates never replace it.
						data.Add(guidValue, item);
					}
				}
			}

			foreach (BaseItem sub in item.SubItems)
			{
				InternalVerify(sub, data, issues);
			}

			// Collection elements are visited in addition to sub-items, and elements that are not
			// value containers are skipped.
			if (item is BaseItemCollection)
			{
				var collection = item as BaseItemCollection;
				foreach (var obj in collection.AsIList())
				{
					if (obj is BaseValueItemContainer)
					{
						InternalVerify(obj as BaseValueItemContainer, data, issues);
					}
				}
			}
		}

		public override List<Issue> Verify(Definition instance, VerificationContext context)
		{
			var result = new List<Issue>();
			var guids = new Dictionary<Guid, BaseObject>();

			// The definition is the root of the walk, so its own GUID values are registered before
			// any nested item's.
			InternalVerify(instance, guids, result);

			return result;
		}
	}
}
