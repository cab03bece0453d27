/*
 * A setting named "InnerContentClassReference" that holds a single ContentClassReferenceValue;
 * InnerContentClassReferencesSetting holds a ContentClassReferenceCollection instead.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;
	using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

	public class InnerContentClassReferenceSetting : BaseSetting {
		public static readonly string XmlNodeName = "InnerContentClassReference";

		public InnerContentClassReferenceSetting(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			// Created with this setting as parent and "Value" for both names.
			this.Value = new ContentClassReferenceValue("Value", "Value", this);
		}

		public ContentClassReferenceValue Value { get; private set; }
	}
}
