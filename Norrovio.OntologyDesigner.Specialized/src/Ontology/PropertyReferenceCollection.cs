/*
 * Collection of PropertyReference items whose node name comes from the caller, while its uid is
 * always PropertyReferences.
 */
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class PropertyReferenceCollection : Base.Ontology.BaseTypedItemCollection<PropertyReference>
    {
        private readonly IEnumerable<BaseChildInfo> childInfos;

        public PropertyReferenceCollection(string newXmlName, Base.Ontology.BaseValueItemContainer newParent) : base(newXmlName, "PropertyReferences", newParent)
        {
            // PropertyReference is the only child type with a factory here. Each created reference
            // takes the collection's ReadOnly value as read when the factory runs.
            childInfos = new BaseChildInfo[] { new ChildInfo<PropertyReference>(PropertyReference.XmlNodeName, () => new PropertyReference(ReadOnly))
            };
        }

        protected override IEnumerable<BaseChildInfo> ChildInfos => childInfos;

        public override string FriendlyName => "Property reference collection";
    }
}
