/*
 * Resolves an enumeration GUID globally, across the Enumerations of every given definition, with
 * priority 0. A blank reference is unset, a match is set and valid, and anything else is unset and
 * invalid.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers
{
    public class EnumerationReferenceResolver : BaseGuidResolver<EnumerationReferenceValue, Enumeration>, IGlobalResolver
    {
        public static readonly int PriorityValue = 0;

		public EnumerationReferenceResolver(EnumerationReferenceValue enumerationReferenceValue, string newEnumerationGuid)
			: base(enumerationReferenceValue, newEnumerationGuid, EnumerationReferenceResolver.PriorityValue)
		{
		}

		public void Resolve(Definition[] definitions)
		{
			// GuidEmpty is checked first; a blank reference never reaches the search and keeps its
			// current validity.
			if (GuidEmpty)
				UnsetValue();
			else if (GuidValid)
			{
				Enumeration enumeration = null;

				// Earlier definitions take precedence, and the second break stops the outer loop
				// once the inner loop has found a match.
				foreach (Definition curDefinition in definitions)
				{
					foreach (Enumeration e in curDefinition.Enumerations)
					{
						// The null check lets a collection contain null entries without throwing.
						if (e != null && e.Guid.Value == ReferencedGuid)
						{
							enumeration = e;
							break;
						}
					}

					if (enumeration != null)
						break;
				}

				if (enumeration != null)
				{
					SetValue(enumeration);
					SetValid(true);
				}
				else
				{
					UnsetValue();
					SetValid(false);
				}
			}
			else
			{
				UnsetValue();
				SetValid(false);
			}
		}
	}
}
