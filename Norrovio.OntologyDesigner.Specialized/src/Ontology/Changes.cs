/*
 * Collection of Change items under a given parent, using Changes as both node name and uid. Its
 * child table pairs the Change node name with a factory that builds a new Change.
 */
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class Changes : Base.Ontology.BaseTypedItemCollection<Change>
    {
        public static readonly string XmlNodeName = "Changes";

        private readonly IEnumerable<BaseChildInfo> childInfos;

        protected override IEnumerable<BaseChildInfo> ChildInfos => childInfos;
        public Changes(Base.Ontology.BaseValueItemContainer newParent) : base(XmlNodeName, "Changes", newParent)
        {
            // The lambda reads ReadOnly when it runs, not when this table is built, so each new
            // Change takes the collection's read-only state at that moment.
            childInfos = new BaseChildInfo[] { new ChildInfo<Change>(Change.XmlNodeName, () => new Change(ReadOnly))
            };
        }

        public override string FriendlyName => "Changes";
    }
}
