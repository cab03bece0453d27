/*
 * A setting node named "Enumeration" holding one SimpleStringValue; Enumeration.XmlNodeName is the
 * same string.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;

	public class EnumerationSetting : BaseSetting {
		public static readonly string XmlNodeName = "Enumeration";

		public EnumerationSetting(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			// Created with this setting as parent and "Value" for both names.
			this.Value = new SimpleStringValue("Value", "Value", this);
		}

		public SimpleStringValue Value { get; private set; }
	}
}
