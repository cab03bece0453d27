namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// Who sets a value. Only User changes are checked against ReadOnly, recorded in the history
    /// and mark the definition changed; all other origins are silent.
    /// </summary>
    public enum SetValueOrigins
    {
        Default,
        Loading,
        FromStorage = Loading,
        User,
        Undo,
        Resolver,
        Merge,
        Merging,
        ExplicitMerge
    }
}
