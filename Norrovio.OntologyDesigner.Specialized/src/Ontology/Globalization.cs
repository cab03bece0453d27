/*
 * A typed collection of Lang entries with a single ChildInfo for the "Lang" node name.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using System.Collections.Generic;

	using Norrovio.OntologyDesigner.Base.Ontology;

	public class Globalization : BaseTypedItemCollection<Lang> {
		public static readonly string XmlNodeName = "Globalization";
		private readonly IEnumerable<BaseChildInfo> childInfos;

		public Globalization(BaseValueItemContainer newParent) : base(XmlNodeName, "Globalization", newParent) {
			// The lambda reads this.ReadOnly at call time, so new Lang entries take the read-only
			// state current then.
			this.childInfos
				= new[] {
					new ChildInfo<Lang>(Lang.XmlNodeName, () => new Lang(this.ReadOnly))
				};
		}

		protected override IEnumerable<BaseChildInfo> ChildInfos {
			// Returns the one-element array built in the constructor.
			get { return this.childInfos; }
		}

		public override string FriendlyName {
			get { return "Globalization"; }
		}
	}
}
