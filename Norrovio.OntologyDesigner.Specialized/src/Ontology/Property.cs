/*
 * Describes one property: a CodeName, a reference to its property class, data values, localized
 * texts, a LoadByDefault flag and two Settings collections. Every part is built in the constructor
 * with this property as parent, and UniqueObject uses the inherited Guid.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;
	using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

	public class Property : BaseGuidItem {
		public static readonly string XmlNodeName = "Property";

		public Property(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			this.CodeName = new SimpleStringValue("CodeName", "CodeName", this);
			this.DataValues = new DataValues(this);
			this.Globalization = new Globalization(this);
			// LoadByDefault is stored as XmlStoragePlace.BodyText and takes true as its fifth
			// constructor argument.
			this.LoadByDefault = new SimpleValue<bool>(
				"LoadByDefault",
				"LoadByDefault",
				this,
				XmlStoragePlace.BodyText,
				true);
			this.PropertyClassGuid = new PropertyClassReferenceValue("PropertyClassGuid", "PropertyClassGuid", this);
			// Settings and RuntimeSettings are two instances of the same Settings type, set apart
			// only by the names passed in.
			this.Settings = new Settings("Settings", "Settings", this);
			this.RuntimeSettings = new Settings("RuntimeSettings", "RuntimeSettings", this);
		}

		public override string UniqueObject { get { return this.Guid.Value.ToString(); } }

		public BaseTypedValue<string> CodeName { get; private set; }

		public PropertyClassReferenceValue PropertyClassGuid { get; private set; }

		public DataValues DataValues { get; private set; }

		public Globalization Globalization { get; private set; }

		public BaseTypedValue<bool> LoadByDefault { get; private set; }

		public Settings Settings { get; private set; }

		public Settings RuntimeSettings { get; private set; }

		public override string FriendlyName {
			// A null CodeName gives "Property "; a CodeName of "Size" gives "Property Size".
			get { return "Property " + CodeName.Value; }
		}
	}
}
