/*
 * Lists the kinds of definition, numbered 0 to 3; IDefinitionAccess exposes one of these as a
 * definition's Type.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Specialized.Ontology.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public enum DefinitionTypes
    {
        External = 0,
        Local = 1,
        Native = 2,
        NativeDev = 3
    }
}
