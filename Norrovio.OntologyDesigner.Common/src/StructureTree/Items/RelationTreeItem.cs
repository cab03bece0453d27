/*
 * Structure tree node wrapping one relation: its native and template flags come from the relation
 * metadata, Data returns the relation, and the shown name is its ClassName value. The metadata
 * must be a DefinitionMetadata, because otherwise the base call throws.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items
{
    public class RelationTreeItem: StructureTreeItem
    {
        private Relation relation;

        public RelationTreeItem(Relation newRelation, string newIconResourceKey, bool sortChildren = true)
            : base((newRelation.Metadata as DefinitionMetadata).IsNative, (newRelation.Metadata as DefinitionMetadata).IsTemplate, newIconResourceKey, sortChildren)
        {
            relation = newRelation;
        }

        public override BaseObject Data
        {
            get
            {
                return relation;
            }
        }

        public override string Name
        {
            get
            {
                return relation.ClassName.Value;
            }
        }
    }
}
