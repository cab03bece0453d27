/*
 * Collection of ContentClassReference items whose node name and uid both come from the caller, so
 * one type can serve several differently named reference lists.
 */
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class ContentClassReferenceCollection : Base.Ontology.BaseTypedItemCollection<ContentClassReference>
    {
        private readonly IEnumerable<BaseChildInfo> childInfos;

        public ContentClassReferenceCollection(string newXmlName, string uid, Base.Ontology.BaseValueItemContainer newParent) : base(newXmlName, uid, newParent)
        {
            // The factory reads ReadOnly when invoked, so created references follow the
            // collection's read-only state at that moment.
            childInfos = new BaseChildInfo[] { new ChildInfo<ContentClassReference>(ContentClassReference.XmlNodeName, () => new ContentClassReference(ReadOnly))
            };
        }

        protected override IEnumerable<BaseChildInfo> ChildInfos => childInfos;

        public override string FriendlyName => "Class references";
    }
}
