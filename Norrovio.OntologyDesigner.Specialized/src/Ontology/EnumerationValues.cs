/*
 * A typed collection of EnumerationValue items, stored under the node name "Values", that
 * registers one factory for the "Value" child node.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using System.Collections.Generic;

	using Norrovio.OntologyDesigner.Base.Ontology;

	public class EnumerationValues : BaseTypedItemCollection<EnumerationValue> {
		public static readonly string XmlNodeName = "Values";
		private readonly IEnumerable<BaseChildInfo> childInfos;

		public EnumerationValues(BaseValueItemContainer newParent)
			: base(XmlNodeName, "EnumerationValues", newParent) {
			// The lambda reads this.ReadOnly at call time, so each EnumerationValue is made with
			// the collection's current read-only state.
			this.childInfos
				= new[] {
					new ChildInfo<EnumerationValue>(
						EnumerationValue.XmlNodeName,
						() =>
						new EnumerationValue(
							this.ReadOnly))
				};
		}

		protected override IEnumerable<BaseChildInfo> ChildInfos {
			// Returns the single-entry array built in the constructor.
			get { return this.childInfos; }
		}

		public override string FriendlyName {
			get { return "Values"; }
		}
	}
}
