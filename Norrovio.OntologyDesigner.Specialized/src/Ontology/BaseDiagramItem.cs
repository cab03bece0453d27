/*
 * Base for diagram items, each holding a Position and an ObjectGuid that refers to another object.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
	public abstract class BaseDiagramItem : BaseCollectionItem
	{

		public BaseDiagramItem(string xmlNodeName, bool readOnly = false)
			: base(xmlNodeName, readOnly)
		{
			this.Position = new PointValue("Position", "Position", this);
			this.ObjectGuid = new ReferenceGuidValue("ObjectGuid", "ObjectGuid", this);
		}

		/// <summary>
		/// Identity comes from the referenced object's Guid, so two diagram items that point at the
		/// same object report the same UniqueObject.
		/// </summary>
		public override string UniqueObject
		{
			get { return this.ObjectGuid.Value.ToString(); }
		}

		public ReferenceGuidValue ObjectGuid { get; private set; }

		public PointValue Position { get; private set; }
	}
}
