/*
 * A setting node named "Dimension" whose one value is a UnitAttributeValue, created with this
 * setting as its parent.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;
	using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

	public class DimensionSetting : BaseSetting {
		public static readonly string XmlNodeName = "Dimension";

		public DimensionSetting(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			// The same string "Value" is passed for both name arguments.
			this.Value = new UnitAttributeValue("Value", "Value", this);
		}

		public UnitAttributeValue Value { get; private set; }
	}
}
