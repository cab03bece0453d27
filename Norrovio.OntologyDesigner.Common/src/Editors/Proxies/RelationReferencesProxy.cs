/*
 * Wraps relation references for editing. The collection proxy creates one reference proxy per
 * model item and keeps the relations offered for selection, which must not be null. Each reference
 * proxy shows the referenced relation's class name.
 */
using System.Collections.Generic;

using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;

using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class RelationReferenceCollectionProxy : 
        BaseTypedItemCollectionProxy<RelationReference, RelationReferenceProxy>
    {
        public RelationReferenceCollectionProxy(BaseTypedItemCollection<RelationReference> collection,
                                                IEnumerable<RelationInfo> availableRelations)
            : base(collection,
                   r => new RelationReferenceProxy(r))
        {
            ObjectHelper.CheckNotNull(availableRelations, "availableClasses");

            AvailableRelations = availableRelations;
        }

        public IEnumerable<RelationInfo> AvailableRelations { get; private set; }
    }

    public class RelationReferenceProxy : BaseItemProxy<RelationReference>
    {
        public RelationReferenceProxy(RelationReference newRelationReference) :
            base(newRelationReference)
        {
        }

        /// <summary>
        /// Returns the referenced relation's ClassName value, or "(none)" when no relation is
        /// referenced.
        /// </summary>
        public string ReferencedClassName
        {
            get
            {
                if (proxiedObject.ReferencedRelation.Value != null)
                {
                    return proxiedObject.ReferencedRelation.Value.ClassName.Value;
                }

                return "(none)";
            }
        }
    }
}
