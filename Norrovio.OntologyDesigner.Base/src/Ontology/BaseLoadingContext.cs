using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology.Interfaces;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// Collects the resolvers that values queue while they are loaded, merged or undone.
    /// </summary>
    public abstract class BaseLoadingContext
    {
        private readonly List<BaseResolver> resolvers = new List<BaseResolver>();

        internal BaseLoadingContext()
        {
        }

        public void AddResolver(BaseResolver resolver)
        {
            resolvers.Add(resolver);
        }

        /// <summary>
        /// In ascending priority; resolvers of equal priority keep the order they were added in.
        /// </summary>
        public IEnumerable<BaseResolver> Resolvers
        {
            get { return resolvers.OrderBy(r => r.Priority).ToList(); }
        }

        internal bool IsEmpty
        {
            get { return resolvers.Count == 0; }
        }
    }

    /// <summary>
    /// The context of BaseDefinition.Load, returned as its result.
    /// </summary>
    public sealed class LoadingContext : BaseLoadingContext, ILoadResult
    {
        internal LoadingContext()
        {
        }
    }

    public sealed class MergeContext : BaseLoadingContext
    {
        internal MergeContext()
        {
        }
    }

    /// <summary>
    /// The resolvers one undo step leaves for the caller to run.
    /// </summary>
    public sealed class UndoContext : BaseLoadingContext
    {
        internal UndoContext()
        {
        }
    }
}
