/*
 * Names a grouping node of the tree, shown with the FolderIcon resource unless another key is
 * given.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree
{
    public abstract class StructureTreeFolder : StructureTreeBaseItem
    {
        private string name;

        public StructureTreeFolder(string newName, bool sortChildren = true, string iconResourceKey = "FolderIcon")
          : base(iconResourceKey, sortChildren)
        {
            name = newName;
        }

        /// <summary>
        /// NotApplicable is not Hidden, so a folder with no displayed child still stays visible.
        /// </summary>
        public override FilteringState MatchesFilter(StructureTreeFilterInfo info)
        {
            return FilteringState.NotApplicable;
        }

        public override ItemType ItemType { get { return ItemType.Folder; } }
        public override string Name { get { return name; } }
    }
}
