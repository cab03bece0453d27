/*
 * Resolves a property GUID globally by flattening every definition's content classes into their
 * properties and taking the first Guid match. Its priority is one above
 * ContentClassReferenceResolver's, so it evaluates to 1.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers
{
    public class PropertyReferenceResolver : BaseGuidResolver<PropertyReferenceValue, Property>, IGlobalResolver
    {
        public static readonly int PriorityValue = ContentClassReferenceResolver.PriorityValue + 1;

        public PropertyReferenceResolver(PropertyReferenceValue value, string newPropertyGuid)
            : base(value, newPropertyGuid, PriorityValue)
        {
        }

        /// <summary>
        /// Because of params, calling Resolve with no arguments passes an empty array; nothing is
        /// found, so a valid non-empty GUID ends unset and invalid.
        /// </summary>
        public void Resolve(params Definition[] definitions)
        {
            if (GuidEmpty)
                this.UnsetValue();
            else if (GuidValid)
            {
                // The query is lazy: FirstOrDefault stops at the first match, in the order
                // definitions, then their classes, then each class's properties. It returns null
                // when nothing matches, which drives the else branch.
                Property property = definitions.
                    SelectMany(d => d.ContentClasses).
                    SelectMany(c => c.Properties).
                    Where(p => p.Guid.Value == ReferencedGuid).
                    FirstOrDefault();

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
