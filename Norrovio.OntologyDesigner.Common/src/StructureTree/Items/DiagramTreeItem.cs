/*
 * Wraps a diagram as a tree node whose Data is the diagram and whose Name, used for display,
 * sorting and filtering, is its Name value.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items {
    public class DiagramTreeItem : StructureTreeItem {
        private Diagram diagram;

        /// <summary>
        /// The native and template flags are copied once at construction from metadata that must be
        /// a DefinitionMetadata, or reading them throws.
        /// </summary>
        public DiagramTreeItem(Diagram newDiagram, string newIconResourceKey, bool sortChildren = true)
          : base((newDiagram.Metadata as DefinitionMetadata).IsNative,
                 (newDiagram.Metadata as DefinitionMetadata).IsTemplate,
                 newIconResourceKey,
                 sortChildren) {
            diagram = newDiagram;
        }

        public override BaseObject Data { get { return diagram; } }
        public override string Name { get { return diagram.Name.Value; } }
    }
}
