/*
 * Holds a diagram's items, typed as BaseDiagramItem. Its child table pairs each of two node names
 * with its own factory, so content-class items and relation items share one collection.
 */
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class DiagramItemsCollection : Base.Ontology.BaseTypedItemCollection<BaseDiagramItem>
    {
        public static readonly string XmlNodeName = "Items";

        private readonly IEnumerable<BaseChildInfo> childInfos;

        protected override IEnumerable<BaseChildInfo> ChildInfos => childInfos;

        public DiagramItemsCollection(Base.Ontology.BaseValueItemContainer newParent) : base(XmlNodeName, "Items", newParent)
        {
            // Each factory reads ReadOnly when it runs, and a node name that matches neither entry
            // has no factory here.
            childInfos = new BaseChildInfo[] {
            new ChildInfo<ContentClassDiagramItem>(ContentClassDiagramItem.XmlNodeName, () => new ContentClassDiagramItem( ReadOnly ) ),
            new ChildInfo<RelationDiagramItem>(RelationDiagramItem.XmlNodeName, () => new RelationDiagramItem( ReadOnly ) )

            };
        }

        public override string FriendlyName => "Items";
    }
}
