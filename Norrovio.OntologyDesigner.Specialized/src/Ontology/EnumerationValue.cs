/*
 * One member of an enumeration: a CodeName, an integer Value and localized texts, stored under the
 * node name "Value".
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;

	public class EnumerationValue : BaseGuidItem {
		public static readonly string XmlNodeName = "Value";

		public EnumerationValue(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			this.CodeName = new SimpleStringValue("CodeName", "CodeName", this);
			this.Globalization = new Globalization(this);
			this.Value = new SimpleValue<int>("Value", "Value", this);
		}

		public override string UniqueObject {
			// Uses the inherited Guid's text, so renaming CodeName or changing Value leaves
			// UniqueObject the same.
			get { return this.Guid.Value.ToString(); }
		}

		public Globalization Globalization { get; private set; }

		public BaseTypedValue<string> CodeName { get; private set; }

		public BaseTypedValue<int> Value { get; private set; }

		public override string FriendlyName {
			// A null CodeName gives "Value "; a CodeName of "Red" gives "Value Red".
			get { return "Value " + this.CodeName.Value; }
		}
	}
}
