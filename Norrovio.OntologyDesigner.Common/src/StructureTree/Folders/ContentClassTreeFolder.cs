/*
 * Structure tree folder labelled "Content classes" with the folder icon; children are sorted by
 * default.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class ContentClassTreeFolder: StructureTreeFolder
    {
        public ContentClassTreeFolder(bool sortChildren = true)
            : base("Content classes", sortChildren, "FolderIcon")
        {
        }
    }
}
