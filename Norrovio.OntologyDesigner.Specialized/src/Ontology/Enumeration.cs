/*
 * Models an enumeration node that holds a code name, a namespace, localized texts and a collection
 * of values. All four parts are created in the constructor with this item as their parent.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;

	public class Enumeration : BaseGuidItem {
		public static readonly string XmlNodeName = "Enumeration";

		public Enumeration(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			this.CodeName = new SimpleStringValue("CodeName", "CodeName", this);
			this.EnumerationValues = new EnumerationValues(this);
			this.Globalization = new Globalization(this);
			this.Namespace = new SimpleStringValue("Namespace", "Namespace", this);
		}

		public override string UniqueObject {
			// Uses the text of the Guid inherited from BaseGuidItem, so changing CodeName or
			// Namespace leaves UniqueObject unchanged.
			get { return this.Guid.Value.ToString(); }
		}

		public Globalization Globalization { get; private set; }

		public BaseTypedValue<string> CodeName { get; private set; }

		public BaseTypedValue<string> Namespace { get; private set; }

		public EnumerationValues EnumerationValues { get; private set; }

		public override string FriendlyName {
			// Concatenating a null CodeName yields just "Enumeration "; a CodeName of "Color"
			// yields "Enumeration Color".
			get { return "Enumeration " + this.CodeName.Value; }
		}
	}
}
