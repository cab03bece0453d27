/*
 * Structure tree node wrapping one property group: its native and template flags come from the
 * group metadata, Data returns the group itself, and the shown name is its Name value. The
 * metadata must be a DefinitionMetadata, because otherwise reading the flags in the base call
 * throws.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items
{
    public class PropertyGroupTreeItem: StructureTreeItem
    {
        private PropertyGroup propertyGroup;

        public PropertyGroupTreeItem(PropertyGroup newPropertyGroup, string newIconResourceKey, bool sortChildren = true)
            : base((newPropertyGroup.Metadata as DefinitionMetadata).IsNative, (newPropertyGroup.Metadata as DefinitionMetadata).IsTemplate, newIconResourceKey, sortChildren)
        {
            propertyGroup = newPropertyGroup;
        }

        public override BaseObject Data
        {
            get
            {
                return propertyGroup;
            }
        }

        public override string Name
        {
            get
            {
                return propertyGroup.Name.Value;
            }
        }
    }
}
