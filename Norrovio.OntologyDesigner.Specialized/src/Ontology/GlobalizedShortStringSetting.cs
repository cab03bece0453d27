/*
 * A setting named "GlobalizedShortString" whose content is a GlobalizedShortStrings collection
 * parented to this setting; GlobalizedShortString items use the same node name.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;

	public class GlobalizedShortStringSetting : BaseSetting {
		public static readonly string XmlNodeName = "GlobalizedShortString";

		public GlobalizedShortStringSetting(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			this.Strings = new GlobalizedShortStrings(this);
		}

		public GlobalizedShortStrings Strings { get; private set; }
	}
}
