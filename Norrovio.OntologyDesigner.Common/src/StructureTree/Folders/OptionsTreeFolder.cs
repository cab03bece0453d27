/*
 * Structure tree folder labelled "Options" with the folder icon; children are sorted by default.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class OptionsTreeFolder: StructureTreeFolder
    {
        public OptionsTreeFolder(bool sortChildren = true)
            : base("Options", sortChildren, "FolderIcon")
        {
        }
    }
}
