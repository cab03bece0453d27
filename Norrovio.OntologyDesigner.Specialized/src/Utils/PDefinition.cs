/*
 * Holds one definition's classes keyed by their Guid, plus a set of group names.
 */
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Specialized.Utils
{
    public class PDefinition
    {
        public Dictionary<System.Guid, PClass> Classes = new Dictionary<System.Guid, PClass>();
        public HashSet<string> PGroups = new HashSet<string>();
    }
}
