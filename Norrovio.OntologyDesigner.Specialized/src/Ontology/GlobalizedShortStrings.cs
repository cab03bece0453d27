/*
 * A typed collection of GlobalizedShortString items stored under "Strings", with one ChildInfo
 * that maps "GlobalizedShortString" to a factory.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using System.Collections.Generic;

	using Norrovio.OntologyDesigner.Base.Ontology;

	public class GlobalizedShortStrings : BaseTypedItemCollection<GlobalizedShortString> {
		public static readonly string XmlNodeName = "Strings";
		private readonly IEnumerable<BaseChildInfo> childInfos;

		public GlobalizedShortStrings(BaseValueItemContainer newParent)
			: base(XmlNodeName, "GlobalizedShortString", newParent) {
			// The lambda reads this.ReadOnly each time it runs, so each new string takes the
			// collection's read-only state at that moment.
			this.childInfos
				= new[] {
					new ChildInfo<GlobalizedShortString>(
						GlobalizedShortString.XmlNodeName,
						() =>
						new GlobalizedShortString(
							this.ReadOnly))
				};
		}

		protected override IEnumerable<BaseChildInfo> ChildInfos {
			// Returns the array built in the constructor on every call.
			get { return this.childInfos; }
		}

		public override string FriendlyName {
			get { return "Globalized short strings"; }
		}
	}
}
