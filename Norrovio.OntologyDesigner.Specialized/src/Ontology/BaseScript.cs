/*
 * Describes a script item with its own Guid, a language, and RunDuringSave and Active flags.
 * UniqueObject is the string form of the Guid.
 */
using System;

using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
	public class BaseScript : BaseCollectionItem
	{
		public BaseScript(string xmlNameString, bool newReadOnly = false)
			: base(xmlNameString, newReadOnly)
		{
			this.Guid = new GuidAttributeValue(this);
			// A new script defaults to Python and is neither active nor run during save until
			// those flags are set.
			this.Language = new SimpleValue<ScriptLanguages>("Language", "Language", this, defaultValue: ScriptLanguages.Python);
			this.RunDuringSave = new SimpleValue<bool>("RunDuringSave", "RunDuringSave", this, defaultValue: false);
			this.Active = new SimpleValue<bool>("Active", "Active", this, defaultValue: false);
		}

		public GuidAttributeValue Guid { get; private set; }

		public SimpleValue<ScriptLanguages> Language { get; private set; }

		public SimpleValue<bool> RunDuringSave { get; private set; }

		public SimpleValue<bool> Active { get; private set; }

		public override string UniqueObject
		{
			get { return this.Guid.Value.ToString(); }
		}
	}
}
