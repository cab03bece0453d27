/*
 * Wraps one enumeration value as a tree node whose Data is that value and whose Name, used for
 * display, sorting and filtering, is its CodeName value.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items {
    public class EnumerationValueTreeItem : StructureTreeItem {
        private EnumerationValue enumerationValue;

        /// <summary>
        /// The native and template flags are copied once at construction; later metadata changes do
        /// not reach them, and metadata of another type than DefinitionMetadata makes the
        /// constructor throw.
        /// </summary>
        public EnumerationValueTreeItem(EnumerationValue newEnumerationValue, string newIconResourceKey, bool sortChildren = true)
          : base((newEnumerationValue.Metadata as DefinitionMetadata).IsNative,
                 (newEnumerationValue.Metadata as DefinitionMetadata).IsTemplate,
                 newIconResourceKey,
                 sortChildren) {
            enumerationValue = newEnumerationValue;
        }

        public override BaseObject Data { get { return enumerationValue; } }
        public override string Name { get { return enumerationValue.CodeName.Value; } }
    }
}
