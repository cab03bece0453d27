namespace Norrovio.OntologyDesigner.Common.StructureTree
{
    /// <summary>
    /// The state of the item, which toggles its visibility in the structuretree
    /// </summary>
    public enum FilteringState
    {
        /// <summary>
        /// Hidden from the structuretree
        /// </summary>
        Hidden = 0,
        /// <summary>
        /// Displayed in the structuretree
        /// </summary>
        Displayed = 1,
        /// <summary>
        /// Not applicable as a filtering state
        /// </summary>
        NotApplicable = 2,
    }
}
