namespace Norrovio.OntologyDesigner.Common.StructureTree
{
    /// <summary>
    /// The type of item that is referenced
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// Is a folder, i.e. a <see cref="StructureTree.Folder"/> object
        /// </summary>
        Folder,
        /// <summary>
        /// Is an item, i.e. an <see cref="StructureTree.Item"/> object
        /// </summary>
        Item
    }
}
