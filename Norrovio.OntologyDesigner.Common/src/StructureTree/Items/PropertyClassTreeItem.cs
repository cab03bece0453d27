/*
 * Structure tree node wrapping one property class: its native and template flags come from the
 * class metadata, Data returns the class itself, and the shown name is its ClassName value. The
 * metadata must be a DefinitionMetadata, because otherwise reading the flags in the base call
 * throws.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items
{
    public class PropertyClassTreeItem: StructureTreeItem
    {
        private PropertyClass propertyClass;

        public PropertyClassTreeItem(PropertyClass newPropertyClass, string newIconResourceKey, bool sortChildren = true)
            : base((newPropertyClass.Metadata as DefinitionMetadata).IsNative, (newPropertyClass.Metadata as DefinitionMetadata).IsTemplate, newIconResourceKey, sortChildren)
        {
            propertyClass = newPropertyClass;
        }

        public override BaseObject Data
        {
            get
            {
                return propertyClass;
            }
        }

        public override string Name
        {
            get
            {
                return propertyClass.ClassName.Value;
            }
        }
    }
}
