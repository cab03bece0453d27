/*
 * Structure tree folder labelled "Enumerations" with the folder icon; children are sorted by
 * default.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class EnumerationTreeFolder: StructureTreeFolder
    {
        public EnumerationTreeFolder(bool sortChildren = true)
            : base("Enumerations", sortChildren, "FolderIcon")
        {
        }
    }
}
