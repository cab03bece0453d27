/*
 * A diagram in the collection, made of a guid attribute, a name, its items, a point and a zoom
 * level. All of these are created in the constructor with the diagram as owner.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class Diagram : BaseCollectionItem
    {
        public static readonly string XmlNodeName = "Diagram";

        public Diagram(bool readOnly = false) : base(XmlNodeName, readOnly)
        {
            Guid = new GuidAttributeValue( this );
            Name = new SimpleStringValue("Name", "Name", this);
            Items = new DiagramItemsCollection(this);
            DiagramPoint = new PointValue ( "DiagramPoint", "DiagramPoint", this );
            // Zoom alone is given an explicit storage place, XmlStoragePlace.XmlAttribute,
            // together with the extra argument 1.
            Zoom = new SimpleValue<int>("Zoom", "Zoom", this, XmlStoragePlace.XmlAttribute, 1);
        }

        /// <summary>
        /// Reading UniqueObject on a diagram always throws NotSupportedException, so callers cannot
        /// use it to identify diagrams.
        /// </summary>
        public override string UniqueObject => throw new System.NotSupportedException();

        public GuidAttributeValue Guid { get; private set; }
        public SimpleStringValue Name { get; private set; }
        public DiagramItemsCollection Items { get; private set; }
        /// <summary>
        /// Unlike the other members, DiagramPoint and Zoom have public setters and can be replaced
        /// after construction.
        /// </summary>
        public PointValue DiagramPoint { get; set; }
        public SimpleValue<int> Zoom { get; set; }
    }
}
