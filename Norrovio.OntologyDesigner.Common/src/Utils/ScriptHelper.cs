/*
 * Gives the text shown for a script: the Id for internal scripts, the Name for embedded and
 * project scripts.
 */
using System;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Utils {
    public static class ScriptHelper {
        /// <summary>
        /// Any other script type, and a null script, reaches the throw, since is is false for null.
        /// </summary>
        public static string GetDisplayName(this BaseScript script) {
            if (script is InternalScript) {
                return (script as InternalScript).Id.Value;
            }
            else if (script is EmbeddedScript) {
                return (script as EmbeddedScript).Name.Value;
            }
            else if (script is ProjectScript) {
                return (script as ProjectScript).Name.Value;
            }
            else {
                throw new InvalidOperationException("Unsupported script type!");
            }
        }
    }
}
