/*
 * Structure tree node wrapping one property: its native and template flags come from the property
 * metadata, Data returns the property, and the shown name is its CodeName value. The metadata must
 * be a DefinitionMetadata, because otherwise the base call throws.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items
{
    public class PropertyTreeItem: StructureTreeItem
    {
        private Property property;

        public PropertyTreeItem(Property newProperty, string newIconResourceKey, bool sortChildren = true)
            : base((newProperty.Metadata as DefinitionMetadata).IsNative, (newProperty.Metadata as DefinitionMetadata).IsTemplate, newIconResourceKey, sortChildren)
        {
            property = newProperty;
        }

        public override BaseObject Data
        {
            get
            {
                return property;
            }
        }

        public override string Name
        {
            get
            {
                return property.CodeName.Value;
            }
        }
    }
}
