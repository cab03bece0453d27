/*
 * Resolves a content class GUID globally, across every ContentClass in the given definitions. Its
 * priority is 0, and other resolvers derive theirs from that constant by adding 1.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers
{
    public class ContentClassReferenceResolver : BaseGuidResolver<ContentClassReferenceValue, ContentClass>, IGlobalResolver
    {
        /// <summary>
        /// Read by ChangedClassPropertyReferenceResolver and PropertyReferenceResolver when they
        /// compute their own priority of 1.
        /// </summary>
        public static readonly int PriorityValue = 0;

		public ContentClassReferenceResolver(ContentClassReferenceValue contentClassReferenceValue, string newContentClassGuid)
			: base(contentClassReferenceValue, newContentClassGuid, ContentClassReferenceResolver.PriorityValue)
		{
		}

		/// <summary>
		/// A null definitions array makes the foreach throw. An empty array finds nothing, so a
		/// non-empty valid GUID ends unset and invalid.
		/// </summary>
		public void Resolve(Definition[] definitions)
		{
			if (GuidEmpty)
				this.UnsetValue();
			else if (GuidValid)
			{
                ContentClass cClass = null;

                // Definitions are searched in array order and the first match wins. The inner
                // break only leaves the class loop, which is why the outer loop checks cClass
                // again.
                foreach (Definition curDefinition in definitions)
                {
                    foreach (ContentClass c in curDefinition.ContentClasses)
                    {
                        // Null entries in ContentClasses are skipped rather than dereferenced.
                        if (c != null && c.Guid.Value == ReferencedGuid)
                        {
                            cClass = c;
                            break;
                        }
                    }

                    if (cClass != null)
                        break;
                }

                if (cClass != null)
                {
                    this.SetValue(cClass);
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
