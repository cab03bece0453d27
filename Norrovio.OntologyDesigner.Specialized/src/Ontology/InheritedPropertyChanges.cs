/*
 * Collection of InheritedPropertyChange items, with InheritedPropertyChanges as both node name and
 * uid.
 */
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class InheritedPropertyChanges : Base.Ontology.BaseTypedItemCollection<InheritedPropertyChange>
    {
        public static readonly string XmlNodeName = "InheritedPropertyChanges";
        private readonly IEnumerable<BaseChildInfo> childInfos;

        protected override IEnumerable<BaseChildInfo> ChildInfos => childInfos;

        public InheritedPropertyChanges(Base.Ontology.BaseValueItemContainer newParent) : base(XmlNodeName, "InheritedPropertyChanges", newParent)
        {
            // Only InheritedPropertyChange nodes have a factory here. Each new change is passed
            // the ReadOnly value current when the lambda runs, so a read-only collection yields
            // read-only children.
            childInfos = new BaseChildInfo[] { new ChildInfo<InheritedPropertyChange>(InheritedPropertyChange.XmlNodeName, () => new InheritedPropertyChange(ReadOnly))
            };
        }

        public override string FriendlyName => "Inherited property changes";
    }

}
