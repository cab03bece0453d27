/*
 * Abstract base for an item tied to a Property, which derived classes supply through
 * ChangedProperty. It owns data value changes, globalization entries, a load-by-default flag and
 * two settings collections, all created in the constructor. Its UniqueObject is its own Guid
 * rather than that of the changed property.
 */
using System;

using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
	public abstract class BasePropertyChange : BaseCollectionItem
	{
		public BasePropertyChange(string xmlNodeName, bool newReadOnly = false)
			: base(xmlNodeName, newReadOnly)
		{
			this.DataValueChanges = new DataValueChanges(this);
			this.Globalization = new Globalization(this);
			this.Guid = new GuidAttributeValue(this);
			this.LoadByDefault = new SimpleValue<bool>("LoadByDefault", "LoadByDefault", this);
			// Settings and RuntimeSettings have the same type but use different node names, so the
			// two collections stay apart.
			this.Settings = new Settings("Settings", "Settings", this);
			this.RuntimeSettings = new Settings("RuntimeSettings", "RuntimeSettings", this);
		}

		public override string UniqueObject
		{
			get { return this.Guid.Value.ToString(); }
		}

		public DataValueChanges DataValueChanges { get; private set; }

		public Globalization Globalization { get; private set; }

		public abstract BaseGuidReferenceValue<Property> ChangedProperty { get; }

		public SimpleValue<bool> LoadByDefault { get; private set; }

		public Settings Settings { get; private set; }

		public Settings RuntimeSettings { get; private set; }

		public GuidAttributeValue Guid { get; private set; }
	}
}
