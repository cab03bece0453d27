/*
 * Lists the two relation kinds with explicit values: one-to-many is 0 and many-to-many is 1.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Specialized.Ontology.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public enum RelationTypes
    {
        OneToMany = 0,
        ManyToMany = 1
    }
}
