/*
 * Resolves an enumeration value GUID locally, among the values of the enumeration held by the
 * enclosing EnumerationChange. The constructor walks from the value up through its
 * EnumerationValueChange, its EnumerationValueChanges collection and that collection's parent,
 * then keeps the change. Resolve then searches only that enumeration's values.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers
{
	public class ChangedEnumerationValueReferenceResolver : BaseGuidResolver<ChangedEnumerationValueReferenceValue, EnumerationValue>, ILocalResolver
	{
		/// <summary>
		/// Evaluates to 1, since EnumerationReferenceResolver.PriorityValue is 0.
		/// </summary>
		public static readonly int PriorityValue = EnumerationReferenceResolver.PriorityValue + 1;

		private EnumerationChange enumerationChange;

		public ChangedEnumerationValueReferenceResolver(ChangedEnumerationValueReferenceValue value, string newEnumerationValueGuid)
			: base(value, newEnumerationValueGuid, PriorityValue)
		{
			enumerationChange = value.
				Traverse(p => (p.Owner as EnumerationValueChange)).
				Traverse(p => (p.ParentCollection as EnumerationValueChanges)).
				Traverse(p => (p.Parent as EnumerationChange));

			// A value not nested under an EnumerationValueChange inside an EnumerationChange is
			// rejected at construction, so Resolve can use enumerationChange without a null check.
			if (enumerationChange == null) {
				throw new ArgumentException("Invalid internal structure", "value");
			}
		}

		public void Resolve()
		{
			// Blank references are unset with validity untouched. Unparsable GUIDs, or an unset
			// changed enumeration, give an unset and invalid value.
			if (GuidEmpty)
				this.UnsetValue();
			else if (GuidValid && enumerationChange.ChangedEnumeration.Value != null)
			{
				EnumerationValue enumerationValue = null;

				// A linear scan in collection order; if two values share a Guid, only the first is
				// ever chosen.
				foreach (EnumerationValue ev in enumerationChange.ChangedEnumeration.Value.EnumerationValues)
				{
					if (ev.Guid.Value == this.ReferencedGuid)
					{
						enumerationValue = ev;
						break;
					}
				}

				if (enumerationValue != null)
				{
					this.SetValue(enumerationValue);
					this.SetValid(true);
				}
				else
				{
					this.UnsetValue();
					this.SetValid(false);
				}

			}
			else
			{
				this.UnsetValue();
				this.SetValid(false);
			}
		}
	}
}
