/*
 * Collection that reads three kinds of script into one list typed as BaseScript, choosing
 * InternalScript, EmbeddedScript or ProjectScript by each child's element name.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class Scripts : BaseTypedItemCollection<BaseScript>
    {
        public static readonly string XmlNameString = "Scripts";

        private readonly System.Collections.Generic.IEnumerable<BaseChildInfo> childInfos;


        protected override System.Collections.Generic.IEnumerable<BaseChildInfo> ChildInfos { get { return childInfos; } }

        public Scripts(BaseValueItemContainer newParent) : base(XmlNameString, "Scripts", newParent)
        {
            // Each factory reads ReadOnly when called, so every script kind follows the
            // collection's read-only state; an element name that matches none of these entries has
            // no factory in this array.
            childInfos = new BaseChildInfo[]
            {
                new ChildInfo<InternalScript>(InternalScript.XmlNodeName, () => new InternalScript(ReadOnly)),
                new ChildInfo<EmbeddedScript>(EmbeddedScript.XmlNodeName, () => new EmbeddedScript(ReadOnly)),
                new ChildInfo<ProjectScript>(ProjectScript.XmlNodeName, () => new ProjectScript(ReadOnly))
            };
        }

        public override string FriendlyName
        {
            get { return "Scripts"; }
        }
    }
}
