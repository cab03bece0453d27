/*
 * Folder labelled "Scripts" that never sorts its children, so they keep their insertion order.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    internal class ScriptTreeFolder: StructureTreeFolder
    {
        public ScriptTreeFolder()
            : base("Scripts", false, "FolderIcon")
        {
        }
    }
}
