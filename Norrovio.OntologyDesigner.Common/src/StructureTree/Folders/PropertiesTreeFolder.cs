/*
 * Structure tree folder labelled "Properties" with the folder icon; children are sorted by
 * default.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class PropertiesTreeFolder: StructureTreeFolder
    {
        public PropertiesTreeFolder(bool sortChildren = true)
            : base("Properties", sortChildren, "FolderIcon")
        {
        }
    }
}
