/*
 * Records a change to an enumeration: a reference to the changed enumeration stored under
 * "ChangeGuid", its own Guid, localized texts and a list of per-value changes. The Guid is a
 * GuidAttributeValue created in this class, and UniqueObject reads its text.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using System;

	using Norrovio.OntologyDesigner.Base.Ontology;
	using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

	public class EnumerationChange : BaseCollectionItem {
		public static string XmlNodeName = "EnumerationChange";

		public EnumerationChange(bool newReadOnly = false)
			: base(XmlNodeName, newReadOnly) {
			// The reference uses the name "ChangeGuid" for both name arguments, not a name taken
			// from the enumeration.
			this.ChangedEnumeration = new EnumerationReferenceValue("ChangeGuid", "ChangeGuid", this);
			this.Globalization = new Globalization(this);
			this.Guid = new GuidAttributeValue(this);
			this.ValueChanges = new EnumerationValueChanges(this);
		}

		public override string UniqueObject {
			get { return this.Guid.Value.ToString(); }
		}

		public Globalization Globalization { get; private set; }

		public EnumerationReferenceValue ChangedEnumeration { get; private set; }

		public GuidAttributeValue Guid { get; private set; }

		public EnumerationValueChanges ValueChanges { get; private set; }

		public override string FriendlyName {
			// Returns null while the reference has no target; otherwise it returns the target's
			// FriendlyName.
			get { return this.ChangedEnumeration.Value != null ? this.ChangedEnumeration.Value.FriendlyName : null; }
		}
	}
}
