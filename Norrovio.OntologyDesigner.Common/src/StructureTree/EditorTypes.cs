namespace Norrovio.OntologyDesigner.Common.StructureTree
{
    /// <summary>
    /// The types of editors.
    /// </summary>
    internal enum EditorTypes
    {
        /// <summary>
        /// Unknown - should not really be used for anything
        /// </summary>
        Unknown,
        /// <summary>
        /// Definition - sets up the metadata for the ontology based on the xml data
        /// </summary>
        Definition,
        /// <summary>
        /// Culture - a culture, which is used in translating the various parts of the ontology
        /// </summary>
        Culture,
        /// <summary>
        /// ContentClass - the actual classes in the ontology, where the logic happens.
        /// </summary>
        ContentClass,
        /// <summary>
        /// Enumeration - help setting up constants
        /// </summary>
        Enumeration,
        /// <summary>
        /// EnumerationValue - help setting up constants
        /// </summary>
        EnumerationValue,
        /// <summary>
        /// PropertyClass - sets up a property class, which can be used to re-use functionality across 
        /// multiple properties
        /// </summary>
        PropertyClass,
        /// <summary>
        /// PropertyGroup - a help to group properties together
        /// </summary>
        PropertyGroup,
        /// <summary>
        /// Property - sets up a property that can be used on a data object
        /// </summary>
        Property,
        /// <summary>
        /// Relation - maintains relations between data objects in different ways
        /// </summary>
        Relation,
    }
}
