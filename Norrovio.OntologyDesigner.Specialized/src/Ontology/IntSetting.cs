/*
 * A setting named "Int" that holds one SimpleValue<int>, exposed as BaseTypedValue<int>.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;

	public class IntSetting : BaseSetting {
		public static readonly string XmlNodeName = "Int";

		public IntSetting(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			this.Value = new SimpleValue<int>("Value", "Value", this);
		}

		public BaseTypedValue<int> Value { get; private set; }
	}
}
