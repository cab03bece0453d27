/*
 * Lists the property group kinds, with explicit integer values 0 to 2 that do not depend on
 * declaration order.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Specialized.Ontology.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public enum PropertyGroupTypes
    {
        TabPanel = 0,
        TabStrip = 1,
        Panel = 2
    }
}
