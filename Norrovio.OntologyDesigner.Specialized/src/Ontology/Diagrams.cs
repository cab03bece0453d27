/*
 * Collection of Diagram items under a parent, using Diagrams as both its node name and its uid.
 */
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class Diagrams : Base.Ontology.BaseTypedItemCollection<Diagram>
    {
        public static readonly string XmlNodeName = "Diagrams";

        private readonly IEnumerable<BaseChildInfo> childInfos;

        protected override IEnumerable<BaseChildInfo> ChildInfos => childInfos;

        public Diagrams(Base.Ontology.BaseValueItemContainer newParent) : base(XmlNodeName, "Diagrams", newParent)
        {
            // A Diagram built by this factory gets the collection's ReadOnly value as read at the
            // moment of creation, not when the collection was constructed.
            childInfos = new BaseChildInfo[] { new ChildInfo<Diagram>(Diagram.XmlNodeName, () => new Diagram(ReadOnly))
            };
        }

        public override string FriendlyName => "Diagrams";
    }
}
