/*
 * Wraps a culture as a tree node whose Data is the culture and whose Name, used for display,
 * sorting and filtering, is the culture's Name value.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items {
    public class CultureTreeItem : StructureTreeItem {
        private Culture culture;

        /// <summary>
        /// The native and template flags are copied once at construction from metadata that must be
        /// a DefinitionMetadata, or reading them throws.
        /// </summary>
        public CultureTreeItem(Culture newCulture, string newIconResourceKey, bool sortChildren = true)
          : base((newCulture.Metadata as DefinitionMetadata).IsNative,
                 (newCulture.Metadata as DefinitionMetadata).IsTemplate,
                 newIconResourceKey,
                 sortChildren) {
            culture = newCulture;
        }

        public override BaseObject Data { get { return culture; } }
        public override string Name { get { return culture.Name.Value; } }
    }
}
