/*
 * Structure tree folder labelled "Class hierarchy" with the folder icon, sorting children unless
 * told otherwise.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class ContentClassHierarchyTreeFolder: StructureTreeFolder
    {
        public ContentClassHierarchyTreeFolder(bool sortChildren = true)
            : base("Class hierarchy", sortChildren, "FolderIcon")
        {
        }
    }
}
