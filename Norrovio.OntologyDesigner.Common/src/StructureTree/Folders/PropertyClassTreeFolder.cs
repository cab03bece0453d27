/*
 * Structure tree folder labelled "Property classes" with the folder icon; children are sorted by
 * default.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class PropertyClassTreeFolder: StructureTreeFolder
    {
        public PropertyClassTreeFolder(bool sortChildren = true)
            : base("Property classes", sortChildren, "FolderIcon")
        {
        }
    }
}
