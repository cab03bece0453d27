/*
 * Resolves a relation GUID globally, scanning each definition's Relations in array order with
 * priority 0. The result is a blank reference unset, a found relation set and valid, and every
 * other case unset and invalid.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers
{
    public class RelationReferenceResolver : BaseGuidResolver<RelationReferenceValue, Relation>, IGlobalResolver
    {
        public static readonly int PriorityValue = 0;

		public RelationReferenceResolver(RelationReferenceValue relationReferenceValue, string newRelationGuid)
			: base(relationReferenceValue, newRelationGuid, PriorityValue)
		{
		}

		public void Resolve(Definition[] definitions)
		{
			// Only the blank case leaves validity alone; the other branches always call SetValid.
			if (GuidEmpty)
				UnsetValue();
			else if (GuidValid)
			{
				Relation rel = null;

				foreach (Definition curDefinition in definitions)
				{
					// Null relations are skipped. The first match in the earliest definition wins,
					// and the outer break below stops the search.
					foreach (Relation r in curDefinition.Relations)
					{
						if (r != null && r.Guid.Value == ReferencedGuid)
						{
							rel = r;
							break;
						}
					}

					if (rel != null)
						break;
				}

				if (rel != null)
				{
					SetValue(rel);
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
