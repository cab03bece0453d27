/*
 * Structure tree folder labelled "Diagrams" with the folder icon; children are sorted by default.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class DiagramTreeFolder: StructureTreeFolder
    {
        public DiagramTreeFolder(bool sortChildren = true)
            : base("Diagrams", sortChildren, "FolderIcon")
        {
        }
    }
}
