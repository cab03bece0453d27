/*
 * Structure tree folder labelled "Root" with the folder icon; children are sorted by default.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class RootTreeFolder: StructureTreeFolder
    {
        public RootTreeFolder(bool sortChildren = true)
            : base("Root", sortChildren, "FolderIcon")
        {
        }
    }
}
