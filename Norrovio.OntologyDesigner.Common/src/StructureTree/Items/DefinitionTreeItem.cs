/*
 * Wraps a definition as a tree node whose Data is the definition and whose Name, used for display,
 * sorting and filtering, is its Name value.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items {
    public class DefinitionTreeItem : StructureTreeItem {
        private Definition definition;

        /// <summary>
        /// The native and template flags are copied once at construction; the metadata must be a
        /// DefinitionMetadata, or the null cast makes the constructor throw.
        /// </summary>
        public DefinitionTreeItem(Definition newDefinition, string newIconResourceKey, bool sortChildren = true)
          : base((newDefinition.Metadata as DefinitionMetadata).IsNative,
                 (newDefinition.Metadata as DefinitionMetadata).IsTemplate,
                 newIconResourceKey,
                 sortChildren) {
            definition = newDefinition;
        }

        public override BaseObject Data { get { return definition; } }
        public override string Name { get { return definition.Name.Value; } }
    }
}
