/*
 * Structure tree folder labelled "Property groups" with the folder icon; children are sorted by
 * default.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class PropertyGroupTreeFolder: StructureTreeFolder
    {
        public PropertyGroupTreeFolder(bool sortChildren = true)
            : base("Property groups", sortChildren, "FolderIcon")
        {
        }
    }
}
