/*
 * A localized short string, keyed by an integer LCID, whose text is held in Name.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;

	public class GlobalizedShortString : BaseCollectionItem {
		public static readonly string XmlNodeName = "GlobalizedShortString";

		public GlobalizedShortString(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			// Name is a SimpleValue<string>, not the SimpleStringValue type that other classes
			// here use.
			this.Name = new SimpleValue<string>("Name", "Name", this);
			this.LCID = new SimpleValue<int>("LCID", "LCID", this);
		}

		public override string UniqueObject {
			// UniqueObject is built from the LCID alone: an LCID of 1033 gives "1033", and two
			// entries with the same LCID give the same text.
			get { return this.LCID.Value.ToString(); }
		}

		public BaseTypedValue<string> Name { get; private set; }

		public BaseTypedValue<int> LCID { get; private set; }

		public override string FriendlyName {
			// A null Name leaves just "Globalized short string ".
			get { return "Globalized short string " + this.Name.Value; }
		}
	}
}
