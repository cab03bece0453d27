using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Base.Ontology.Interfaces
{
    /// <summary>
    /// What loading a definition leaves to do: the resolvers that re-bind its references once every
    /// definition of a document is loaded, in ascending priority (equal priorities keep their order).
    /// </summary>
    public interface ILoadResult
    {
        IEnumerable<BaseResolver> Resolvers { get; }
    }
}
