/*
 * Structure tree folder labelled "Definitions" with the folder icon; children are sorted by
 * default.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class DefinitionTreeFolder: StructureTreeFolder
    {
        public DefinitionTreeFolder(bool sortChildren = true)
            : base("Definitions", sortChildren, "FolderIcon")
        {
        }
    }
}
