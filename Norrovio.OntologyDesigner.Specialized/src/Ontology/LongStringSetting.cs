/*
 * A setting named "LongString" whose one string value is stored as XmlStoragePlace.BodyText, not
 * through the shorter SimpleStringValue constructor.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;

	public class LongStringSetting : BaseSetting {
		public static readonly string XmlNodeName = "LongString";

		public LongStringSetting(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			this.Value = new SimpleStringValue(
				"Value",
				"Value",
				this,
				XmlStoragePlace.BodyText);
		}

		public SimpleStringValue Value { get; private set; }
	}
}
