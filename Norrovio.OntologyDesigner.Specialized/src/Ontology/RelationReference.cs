/*
 * Defines a reference to a single relation and a collection of such references. RelationReference
 * stores the target relation under the XML name RelationGuid and uses that relation's Guid as its
 * identity. RelationReferenceCollection takes its XML name from the caller and creates a
 * RelationReference for each matching child element.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class RelationReference : BaseCollectionItem
    {
        public static readonly string XmlNodeName = "RelationReference";

        public override string UniqueObject
        {
            get
            {
                // Null while no relation is set, so an unset reference has no identity string; two
                // references to one relation share the same string.
                return ReferencedRelation.Value != null ? ReferencedRelation.Value.Guid.ToString() : null;
            }
        }

        public RelationReferenceValue ReferencedRelation { get; private set; }

        public RelationReference(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            ReferencedRelation = new RelationReferenceValue("RelationGuid", "RelationGuid", this);
        }

        public override string FriendlyName
        {
            get { return "Relation reference"; }
        }
    }

    public class RelationReferenceCollection : BaseTypedItemCollection<RelationReference>
    {
        private readonly System.Collections.Generic.IEnumerable<BaseChildInfo> childInfos;


        protected override System.Collections.Generic.IEnumerable<BaseChildInfo> ChildInfos { get { return childInfos; } }

        /// <summary>
        /// The XML name comes from the owner, e.g. RelationReferencesSetting passes "Relations",
        /// while the second argument is fixed as "RelationReferences".
        /// </summary>
        public RelationReferenceCollection(string newXmlName, BaseValueItemContainer newParent) : base(newXmlName, "RelationReferences", newParent)
        {
            // The factory reads ReadOnly at creation time, so each new reference follows the
            // collection's current read-only state.
            childInfos = new BaseChildInfo[]
            {
                new ChildInfo<RelationReference>(RelationReference.XmlNodeName,
                    () => new RelationReference(ReadOnly))
            };
        }

        public override string FriendlyName
        {
            get { return "Relation reference collection"; }
        }
    }
}
