/*
 * Records a change to one enumeration value, with a reference to it stored under "ChangeGuid", its
 * own Guid and localized texts. EnumerationValueChanges creates it, and EnumerationChange holds
 * that collection.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Base.Ontology;
	using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

	public class EnumerationValueChange : BaseCollectionItem {
		public static readonly string XmlNodeName = "ValueChange";

		public EnumerationValueChange(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			// The reference is a ChangedEnumerationValueReferenceValue, with "ChangeGuid" as both
			// names.
			this.ChangedEnumerationValue = new ChangedEnumerationValueReferenceValue("ChangeGuid", "ChangeGuid", this);
			this.Globalization = new Globalization(this);
			this.Guid = new GuidAttributeValue(this);
		}

		public override string UniqueObject { get { return this.Guid.Value.ToString(); } }

		public Globalization Globalization { get; private set; }

		public ChangedEnumerationValueReferenceValue ChangedEnumerationValue { get; private set; }

		public GuidAttributeValue Guid { get; private set; }

		public override string FriendlyName {
			// Returns null while the reference has no target; otherwise it returns the target's
			// FriendlyName.
			get { return this.ChangedEnumerationValue.Value != null ? this.ChangedEnumerationValue.Value.FriendlyName : null; }
		}
	}
}
