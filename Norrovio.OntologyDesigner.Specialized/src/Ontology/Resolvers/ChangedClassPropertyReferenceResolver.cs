/*
 * Resolves a property GUID against the properties of the class held by the enclosing
 * ContentClassChange, not against whole definitions. That is why it is an ILocalResolver and its
 * Resolve takes no arguments. The constructor finds that class change once, by walking owner,
 * collection and parent links up from the value.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers
{
	public class ChangedClassPropertyReferenceResolver : BaseGuidResolver<ChangedClassPropertyReferenceValue, Property>, ILocalResolver
	{
		/// <summary>
		/// Evaluates to 1, because ContentClassReferenceResolver.PriorityValue is 0, and is passed
		/// to the base as this resolver's priority.
		/// </summary>
		public static readonly int PriorityValue = ContentClassReferenceResolver.PriorityValue + 1;

		private ContentClassChange classChange;

		public ChangedClassPropertyReferenceResolver(ChangedClassPropertyReferenceValue value, string newPropertyGuid)
			: base(value, newPropertyGuid, PriorityValue)
		{
			classChange = value.
				Traverse(p => (p.Owner as PropertyChange)).
				Traverse(p => (p.ParentCollection as PropertyChanges)).
				Traverse(p => (p.Parent as ContentClassChange));

			// Each as cast yields null when a link has the wrong type, so a value placed anywhere
			// but under a ContentClassChange fails here with ArgumentException.
			if (classChange == null) {
				throw new ArgumentException("Invalid internal structure", "value");
			}
		}
		
		public void Resolve()
		{
			// An empty reference is only unset; its validity is not touched.
			if (GuidEmpty)
				this.UnsetValue();
			else if (GuidValid && classChange.ChangedClass.Value != null)
			{
				Property property = null;

				// The first property whose Guid matches wins. If the changed class is unset, the
				// search is skipped and the reference becomes unset and invalid.
				foreach (Property p in classChange.ChangedClass.Value.Properties)
				{
					if (p.Guid.Value == this.ReferencedGuid)
					{
						property = p;
						break;
					}
				}

				if (property != null)
				{
					this.SetValue(property);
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
