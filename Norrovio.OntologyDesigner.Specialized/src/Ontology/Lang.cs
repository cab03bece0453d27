/*
 * A localized entry keyed by an integer LCID, carrying a Name and a Description.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;

	public class Lang : BaseCollectionItem {
		public static readonly string XmlNodeName = "Lang";

		public Lang(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			// Description is stored as XmlStoragePlace.BodyText, while Lcid and Name use the
			// shorter constructor, which takes no storage place.
			this.Description = new SimpleStringValue(
				"Description",
				"Description",
				this,
				XmlStoragePlace.BodyText,
				@"");
			this.Lcid = new SimpleValue<int>("LCID", "LCID", this);
			this.Name = new SimpleStringValue("Name", "Name", this);
		}

		/// <summary>
		/// Keyed by Lcid, as GlobalizedShortString is, so two entries with the same Lcid give the
		/// same UniqueObject.
		/// </summary>
		public override string UniqueObject { get { return this.Lcid.Value.ToString(); } }

		public BaseTypedValue<string> Description { get; private set; }

		public BaseTypedValue<int> Lcid { get; private set; }

		public BaseTypedValue<string> Name { get; private set; }

		public override string FriendlyName { get { return "Localized entry " + Name.Value; } }
	}
}
