/*
 * A typed collection of EnumerationChange items that registers one ChildInfo for the
 * "EnumerationChange" node name.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using System.Collections.Generic;

	using Norrovio.OntologyDesigner.Base.Ontology;

	public class EnumerationChanges : BaseTypedItemCollection<EnumerationChange> {
		public static readonly string XmlNodeName = "EnumerationChanges";
		private readonly IEnumerable<BaseChildInfo> childInfos;

		public EnumerationChanges(BaseValueItemContainer newParent)
			: base(XmlNodeName, "EnumerationChanges", newParent) {
			// The lambda reads this.ReadOnly each time it runs, so a child gets the collection's
			// read-only state when the child is made, not the state at construction.
			this.childInfos
				= new[] {
					new ChildInfo<EnumerationChange>(
						EnumerationChange.XmlNodeName,
						() =>
						new EnumerationChange(
							this.ReadOnly))
				};
		}

		protected override IEnumerable<BaseChildInfo> ChildInfos {
			// Returns the same one-element array on every call.
			get { return this.childInfos; }
		}

		public override string FriendlyName {
			get { return "Enumerations"; }
		}
	}
}
