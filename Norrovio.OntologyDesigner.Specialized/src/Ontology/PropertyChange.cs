/*
 * Records a change to a class property by giving BasePropertyChange a ChangedProperty reference
 * stored under "ChangeGuid", while the Guid comes from the base.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

	public class PropertyChange : BasePropertyChange {
		public static readonly string XmlNodeName = "PropertyChange";
		/// <summary>
		/// Typed as BaseGuidReferenceValue&lt;Property&gt; but holds a
		/// ChangedClassPropertyReferenceValue.
		/// </summary>
		private readonly BaseGuidReferenceValue<Property> changedProperty;

		public PropertyChange(bool newReadOnly = false) : base(XmlNodeName, newReadOnly) {
			this.changedProperty = new ChangedClassPropertyReferenceValue("ChangeGuid", "ChangeGuid", this);
		}

		public override string UniqueObject { get { return this.Guid.Value.ToString(); } }

		public override BaseGuidReferenceValue<Property> ChangedProperty {
			// Returns the field assigned in the constructor.
			get { return this.changedProperty; }
		}

		public override string FriendlyName {
			// Returns null while the reference has no target; otherwise it returns the target's
			// FriendlyName.
			get { return this.ChangedProperty.Value != null ? this.ChangedProperty.Value.FriendlyName : null; }
		}
	}
}
