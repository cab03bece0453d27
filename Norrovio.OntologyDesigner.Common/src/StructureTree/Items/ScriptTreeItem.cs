/*
 * Structure tree node for one script, taking its native and template flags from the script's
 * DefinitionMetadata, with Data returning the script. The shown name depends on the script's kind.
 * An internal script has its name looked up by Id in ScriptRepository, while embedded and project
 * scripts carry their own Name value. The metadata must be a DefinitionMetadata, because otherwise
 * the base call throws.
 */
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Scripts;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items
{
    public class ScriptTreeItem: StructureTreeItem
    {
        private BaseScript script;

        public ScriptTreeItem(BaseScript newScript, string newIconResourceKey, bool sortChildren = true)
            : base((newScript.Metadata as DefinitionMetadata).IsNative, (newScript.Metadata as DefinitionMetadata).IsTemplate, newIconResourceKey, sortChildren)
        {
            script = newScript;
        }

        public override BaseObject Data
        {
            get
            {
                return script;
            }
        }

        public override string Name
        {
            get
            {
                if (script is InternalScript)
                {
                    // Takes the first repository entry with the same Id; when none matches, a
                    // placeholder name is shown instead of failing.
                    ScriptInfo si = ScriptRepository.Scripts.Where(i => i.Id == (script as InternalScript).Id.Value).FirstOrDefault();
                    if (si != null)
                    {
                        return si.Name;
                    }
                    else
                    {
                        return "<Unknown internal script>";
                    }
                }
                else if (script is EmbeddedScript)
                {
                    return (script as EmbeddedScript).Name.Value;
                }
                else if (script is ProjectScript)
                {
                    return (script as ProjectScript).Name.Value;
                }
                else
                {
                    // Any other BaseScript subclass needs its own branch here, or reading Name
                    // throws.
                    throw new System.InvalidOperationException("Unsupported script type!");
                }
            }
        }
    }
}
