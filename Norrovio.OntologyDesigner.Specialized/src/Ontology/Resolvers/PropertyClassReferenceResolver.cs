/*
 * Resolves a property class GUID globally, searching each definition's PropertyClasses in order
 * with priority 0. The first non-null class whose Guid matches is set and marked valid.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers
{
    public class PropertyClassReferenceResolver : BaseGuidResolver<PropertyClassReferenceValue, PropertyClass>, IGlobalResolver
    {
        public static readonly int PriorityValue = 0;

		public PropertyClassReferenceResolver(PropertyClassReferenceValue propertyClassReferenceValue, string newPropertyClassGuid)
			: base(propertyClassReferenceValue, newPropertyClassGuid, PriorityValue)
		{
		}

		public void Resolve(Definition[] definitions)
		{
			// Empty GUID text only unsets the value. Malformed text skips the search and gives an
			// unset, invalid value.
			if (GuidEmpty)
				UnsetValue();
			else if (GuidValid)
			{
				PropertyClass propClass = null;

				// The inner break exits only the PropertyClasses loop; the check after it ends the
				// walk over definitions, so later duplicates are ignored.
				foreach (Definition curDefinition in definitions)
				{
					foreach (PropertyClass c in curDefinition.PropertyClasses)
					{
						if (c != null && c.Guid.Value == ReferencedGuid)
						{
							propClass = c;
							break;
						}
					}

					if (propClass != null)
						break;
				}

				if (propClass != null)
				{
					SetValue(propClass);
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
