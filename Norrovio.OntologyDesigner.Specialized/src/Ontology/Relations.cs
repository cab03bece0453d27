/*
 * Collection of Relation items whose single child entry maps the Relation element name to a
 * factory that creates each relation with the collection's current ReadOnly value.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class Relations : BaseTypedItemCollection<Relation>
    {
        public static readonly string XmlNodeName = "Relations";

        private readonly System.Collections.Generic.IEnumerable<BaseChildInfo> childInfos;


        protected override System.Collections.Generic.IEnumerable<BaseChildInfo> ChildInfos { get { return childInfos; } }

        public Relations(BaseValueItemContainer newParent) : base(XmlNodeName, "Relations", newParent)
        {
            childInfos = new BaseChildInfo[]
            {
                new ChildInfo<Relation>(Relation.XmlNodeName, () => new Relation(ReadOnly))
            };
        }

        public override string FriendlyName
        {
            // The same label is returned by RelationChanges.
            get { return "Relations"; }
        }
    }
}
