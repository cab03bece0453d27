namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// Re-binds a reference after loading, merging or undo. The caller runs the resolvers in
    /// ascending priority; a resolver that needs another's result has a higher priority.
    /// </summary>
    public abstract class BaseResolver
    {
        internal BaseResolver(int priority)
        {
            Priority = priority;
        }

        public int Priority { get; private set; }
    }
}
