/*
 * A typed collection of PropertyChange items with one ChildInfo that maps "PropertyChange" to a
 * factory.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using System.Collections.Generic;

	using Norrovio.OntologyDesigner.Base.Ontology;

	public class PropertyChanges : BaseTypedItemCollection<PropertyChange> {
		public static readonly string XmlNodeName = "PropertyChanges";
		private readonly IEnumerable<BaseChildInfo> childInfos;

		public PropertyChanges(BaseValueItemContainer newParent) : base(XmlNodeName, "PropertyChanges", newParent) {
			// The lambda reads this.ReadOnly each time it runs, so every new PropertyChange takes
			// the collection's read-only state at that moment.
			this.childInfos
				= new[] {
					new ChildInfo<PropertyChange>(
						PropertyChange.XmlNodeName,
						() =>
						new PropertyChange(
							this.ReadOnly))
				};
		}

		protected override IEnumerable<BaseChildInfo> ChildInfos {
			// Returns the array built in the constructor.
			get { return this.childInfos; }
		}

		public override string FriendlyName {
			get { return "Properties"; }
		}
	}
}
