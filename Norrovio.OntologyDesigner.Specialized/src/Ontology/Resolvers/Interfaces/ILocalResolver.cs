/*
 * Contract for a resolver whose Resolve call takes no arguments.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces
{
    public interface ILocalResolver
    {
        void Resolve();
    }
}
