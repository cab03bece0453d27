/*
 * Models relations between content classes, relation changes and the collection of changes.
 * Relation takes its identity from the inherited Guid and keeps the child and parent classes as
 * two ContentClassReferenceCollection lists, with a name for each side. Most of its flags and
 * names are stored in the main document, while ClassName, Namespace and TableName use the shorter
 * constructor's default place. RelationChange points at one relation through a
 * RelationReferenceValue and has its own GUID attribute; RelationChanges builds these changes from
 * their element name.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class Relation : BaseGuidItem
    {
        public static readonly string XmlNodeName = "Relation";

        public override string UniqueObject
        {
            get { return Guid.Value.ToString(); }
        }

        /// <summary>
        /// The ByCult and ByRev flags come in matched pairs for the child side and the parent side,
        /// and all four start as false.
        /// </summary>
        public BaseTypedValue<bool> ChildByCult { get; private set; }
        public BaseTypedValue<bool> ChildByRev { get; private set; }
        /// <summary>
        /// Children and parents are separate lists, so a class that belongs on both sides has to
        /// appear in both.
        /// </summary>
        public ContentClassReferenceCollection ClassGuidChildren { get; private set; }
        public ContentClassReferenceCollection ClassGuidParents { get; private set; }
        public BaseTypedValue<bool> DisallowLoops { get; private set; }
        public Globalization Globalization { get; private set; }
        public BaseTypedValue<bool> IsSymmetric { get; private set; }

        public BaseTypedValue<string> NameChildren { get; private set; }
        public BaseTypedValue<string> NameParents { get; private set; }
        public BaseTypedValue<bool> ParentByCult { get; private set; }
        public BaseTypedValue<bool> ParentByRev { get; private set; }
        public BaseTypedValue<RelationTypes> RelationType { get; private set; }
        public BaseTypedValue<string> ClassName { get; private set; }
        public BaseTypedValue<string> Namespace { get; private set; }
        public BaseTypedValue<string> TableName { get; private set; }

        public Relation(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            // Every boolean here starts as false and RelationType starts as
            // RelationTypes.OneToMany, all kept in XmlStoragePlace.MainDocument.
            ChildByCult = new SimpleValue<bool>("ChildByCult", "ChildByCult", this, XmlStoragePlace.MainDocument, false);
            ChildByRev = new SimpleValue<bool>("ChildByRev", "ChildByRev", this, XmlStoragePlace.MainDocument, false);
            ClassGuidChildren = new ContentClassReferenceCollection("ClassGuidChildren", "ClassGuidChildren", this);
            ClassGuidParents = new ContentClassReferenceCollection("ClassGuidParents", "ClassGuidParents", this);
            // ClassName, Namespace and TableName use the shorter constructor, so their storage
            // place is whatever that overload picks.
            ClassName = new SimpleStringValue("ClassName", "ClassName", this);
            DisallowLoops = new SimpleValue<bool>("DisallowLoops", "DisallowLoops", this, XmlStoragePlace.MainDocument, false);
            Globalization = new Globalization(this);
            IsSymmetric = new SimpleValue<bool>("IsSymmetric", "IsSymmetric", this, XmlStoragePlace.MainDocument, false);
            NameChildren = new SimpleStringValue("NameChildren", "NameChildren", this, XmlStoragePlace.MainDocument);
            NameParents = new SimpleStringValue("NameParents", "NameParents", this, XmlStoragePlace.MainDocument);
            Namespace = new SimpleStringValue("Namespace", "Namespace", this);
            ParentByCult = new SimpleValue<bool>("ParentByCult", "ParentByCult", this, XmlStoragePlace.MainDocument, false);
            ParentByRev = new SimpleValue<bool>("ParentByRev", "ParentByRev", this, XmlStoragePlace.MainDocument, false);
            RelationType = new SimpleValue<RelationTypes>("RelationType", "RelationType", this, XmlStoragePlace.MainDocument, RelationTypes.OneToMany);
            TableName = new SimpleStringValue("TableName", "TableName", this);
        }

        public override string FriendlyName
        {
            // Display text uses ClassName, e.g. "Orders" gives "Relation Orders"; a null class
            // name gives just "Relation " because string concatenation treats null as empty.
            get { return "Relation " + ClassName.Value; }
        }
    }

    public class RelationChange : BaseCollectionItem
    {
        public static readonly string XmlNodeName = "RelationChange";

        public override string UniqueObject
        {
            // Identity comes from the change's own GuidAttributeValue, not from the relation it
            // points at.
            get { return Guid.Value.ToString(); }
        }
        public Globalization Globalization { get; private set; }
        public RelationReferenceValue ChangedRelation { get; private set; }
        public GuidAttributeValue Guid { get; private set; }

        public RelationChange(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            // ChangeGuid holds the reference to the changed relation and is separate from the
            // change's own Guid attribute.
            ChangedRelation = new RelationReferenceValue("ChangeGuid", "ChangeGuid", this);
            Globalization = new Globalization(this);
            Guid = new GuidAttributeValue(this);
        }

        public override string FriendlyName
        {
            // Returns the reference value's display text when a relation is set and null
            // otherwise, so anything that shows this name has to handle null.
            get { return ChangedRelation.Value != null ? ChangedRelation.FriendlyName : null; }
        }
    }

    public class RelationChanges : BaseTypedItemCollection<RelationChange>
    {
        public static readonly string XmlNodeName = "RelationChanges";

        private readonly System.Collections.Generic.IEnumerable<BaseChildInfo> childInfos;


        protected override System.Collections.Generic.IEnumerable<BaseChildInfo> ChildInfos { get { return childInfos; } }

        public RelationChanges(BaseValueItemContainer newParent) : base(XmlNodeName, "RelationChanges", newParent)
        {
            // The factory reads ReadOnly when a RelationChange element is created, so new changes
            // follow the collection's read-only state.
            childInfos = new BaseChildInfo[]
            {
                new ChildInfo<RelationChange>(RelationChange.XmlNodeName, () => new RelationChange(ReadOnly))
            };
        }

        public override string FriendlyName
        {
            // This display text is the same as that of the Relations collection, so the two cannot
            // be told apart by this label alone.
            get { return "Relations"; }
        }
    }
}
