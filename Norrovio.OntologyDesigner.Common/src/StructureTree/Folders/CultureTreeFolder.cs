/*
 * Structure tree folder labelled "Cultures" with the folder icon; children are sorted by default.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class CultureTreeFolder: StructureTreeFolder
    {
        public CultureTreeFolder(bool sortChildren = true)
            : base("Cultures", sortChildren, "FolderIcon")
        {
        }
    }
}
