/*
 * A typed collection of EnumerationValueChange items that maps the "ValueChange" node name to a
 * factory; its base also receives "EnumerationValueChanges" as its second name.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using System.Collections.Generic;

	using Norrovio.OntologyDesigner.Base.Ontology;

	public class EnumerationValueChanges : BaseTypedItemCollection<EnumerationValueChange> {
		public static readonly string XmlNodeName = "ValueChanges";
		private readonly IEnumerable<BaseChildInfo> childInfos;

		public EnumerationValueChanges(BaseValueItemContainer newParent)
			: base(XmlNodeName, "EnumerationValueChanges", newParent) {
			// The lambda reads this.ReadOnly when it runs, so each new child takes the
			// collection's read-only state at that moment.
			this.childInfos
				= new[] {
					new ChildInfo<EnumerationValueChange>(
						EnumerationValueChange.XmlNodeName,
						() =>
						new EnumerationValueChange(
							this.ReadOnly))
				};
		}

		protected override IEnumerable<BaseChildInfo> ChildInfos {
			// Always returns the array built in the constructor.
			get { return this.childInfos; }
		}

		public override string FriendlyName {
			get { return "Values"; }
		}
	}
}
