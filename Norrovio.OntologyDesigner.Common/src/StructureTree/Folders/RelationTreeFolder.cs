/*
 * Structure tree folder labelled "Relations" with the folder icon; children are sorted by default.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class RelationTreeFolder: StructureTreeFolder
    {
        public RelationTreeFolder(bool sortChildren = true)
            : base("Relations", sortChildren, "FolderIcon")
        {
        }
    }
}
