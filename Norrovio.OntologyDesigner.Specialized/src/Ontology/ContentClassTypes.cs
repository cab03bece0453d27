/*
 * Lists the kinds a content class can have, with explicit values 0 to 4 that tie each member to
 * its integer whatever the declaration order.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Specialized.Ontology.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public enum ContentClassTypes
    {
        AbstractClass = 0,
        ContentClass = 1,
        InnerContentClass = 2,
        InnerContentInterface = 3,
        Interface = 4
    }
}
