/*
 * Contract for resolving a set of definitions passed in one call.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces
{
    public interface IGlobalResolver
    {
        void Resolve(params Definition[] definitions);
    }
}
