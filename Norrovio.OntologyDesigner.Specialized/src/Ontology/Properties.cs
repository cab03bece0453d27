/*
 * A typed collection of Property items, with one ChildInfo that maps "Property" to a factory.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using System.Collections.Generic;

	using Norrovio.OntologyDesigner.Base.Ontology;

	public class Properties : BaseTypedItemCollection<Property> {
		public static readonly string XmlNodeName = "Properties";
		private readonly IEnumerable<BaseChildInfo> childInfos;

		public Properties(BaseValueItemContainer newParent) : base(XmlNodeName, "Properties", newParent) {
			// The lambda reads this.ReadOnly at call time, so each new Property takes the
			// read-only state current then.
			this.childInfos
				= new[] {
					new ChildInfo<Property>(Property.XmlNodeName, () => new Property(this.ReadOnly))
				};
		}

		protected override IEnumerable<BaseChildInfo> ChildInfos {
			// Returns the same one-element array on every call.
			get { return this.childInfos; }
		}

		public override string FriendlyName {
			get { return "Properties"; }
		}
	}
}
