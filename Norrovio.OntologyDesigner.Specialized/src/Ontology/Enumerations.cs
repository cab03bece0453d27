/*
 * A typed collection of Enumeration items with one ChildInfo that maps "Enumeration" to a factory.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using System.Collections.Generic;

	using Norrovio.OntologyDesigner.Base.Ontology;

	public class Enumerations : BaseTypedItemCollection<Enumeration> {
		public static readonly string XmlNodeName = "Enumerations";
		private readonly IEnumerable<BaseChildInfo> childInfos;

		public Enumerations(BaseValueItemContainer newParent) : base(XmlNodeName, "Enumerations", newParent) {
			// The lambda reads this.ReadOnly when called, so each new Enumeration takes the
			// read-only state at that time.
			this.childInfos
				= new[] {
					new ChildInfo<Enumeration>(Enumeration.XmlNodeName, () => new Enumeration(this.ReadOnly))
				};
		}

		protected override IEnumerable<BaseChildInfo> ChildInfos {
			// Returns the same array on every call.
			get { return this.childInfos; }
		}

		public override string FriendlyName {
			get { return "Enumerations"; }
		}
	}
}
