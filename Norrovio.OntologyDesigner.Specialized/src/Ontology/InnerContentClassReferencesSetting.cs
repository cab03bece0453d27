/*
 * A setting named "InnerContentClassReferences" whose content is a ContentClassReferenceCollection
 * called "Classes", parented to this setting.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;

	public class InnerContentClassReferencesSetting : BaseSetting {
		public static readonly string XmlNodeName = "InnerContentClassReferences";

		public InnerContentClassReferencesSetting(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			this.Classes = new ContentClassReferenceCollection("Classes", "Classes", this);
		}

		public ContentClassReferenceCollection Classes { get; private set; }
	}
}
