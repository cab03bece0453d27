/*
 * Wraps a content class as a tree node whose Data is the class itself and whose Name, used for
 * display, sorting and filtering, is its ClassName value.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items {
    public class ContentClassTreeItem : StructureTreeItem {
        private ContentClass contentClass;

        /// <summary>
        /// Both flags are copied once from metadata that must be a DefinitionMetadata; with any
        /// other type the cast yields null and the constructor throws.
        /// </summary>
        public ContentClassTreeItem(ContentClass newContentClass, string newIconResourceKey, bool sortChildren = true)
          : base((newContentClass.Metadata as DefinitionMetadata).IsNative,
                 (newContentClass.Metadata as DefinitionMetadata).IsTemplate,
                 newIconResourceKey,
                 sortChildren) {
            contentClass = newContentClass;
        }

        public override BaseObject Data { get { return contentClass; } }
        public override string Name { get { return contentClass.ClassName.Value; } }
    }
}
