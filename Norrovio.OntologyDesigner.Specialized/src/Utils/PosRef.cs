/*
 * Lists four reference positions, numbered implicitly 0 to 3 in declaration order.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Utils
{
    public enum PosRef
    {
        First, Last, After, Before
    }
}
