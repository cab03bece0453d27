/*
 * Exposes whether a definition is read-only, and its name, by reading its Type and Name from an
 * IDefinitionAccess each time a getter runs.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology {
	using Norrovio.OntologyDesigner.Specialized.Ontology.Interfaces;
	using Norrovio.Utils.Helpers;

	public class DefinitionMetadata {
		private readonly IDefinitionAccess access;

		internal DefinitionMetadata(IDefinitionAccess access) {
			// The access object is passed to ObjectHelper.CheckNotNull before it is stored, and
			// every getter below reads through it.
			ObjectHelper.CheckNotNull(access, "access");

			this.access = access;
		}

		public bool IsNative {
			get { return this.access.Type == DefinitionTypes.Native; }
		}
		public bool IsTemplate {
			// True only for DefinitionTypes.External; a Native definition gives false here.
			get { return this.access.Type == DefinitionTypes.External; }
		}
		public bool IsReadOnly {
			// True for either Native or External, so any other DefinitionTypes value leaves the
			// definition editable.
			get { return this.IsNative || this.IsTemplate; }
		}
		public string DefinitionName {
			get { return this.access.Name; }
		}
	}
}
