/*
 * Wraps an enumeration as a tree node whose Data is the enumeration and whose Name, used for
 * display, sorting and filtering, is its CodeName value, not a display name.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items {
    internal class EnumerationTreeItem : StructureTreeItem {
        private Enumeration enumeration;

        /// <summary>
        /// The native and template flags are copied once here; the metadata must be a
        /// DefinitionMetadata, or the null cast makes the constructor throw.
        /// </summary>
        public EnumerationTreeItem(Enumeration newEnumeration, string newIconResourceKey, bool sortChildren = true)
          : base((newEnumeration.Metadata as DefinitionMetadata).IsNative,
                 (newEnumeration.Metadata as DefinitionMetadata).IsTemplate,
                 newIconResourceKey,
                 sortChildren) {
            enumeration = newEnumeration;
        }

        public override BaseObject Data { get { return enumeration; } }
        public override string Name { get { return enumeration.CodeName.Value; } }
    }
}
