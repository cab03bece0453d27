/*
 * Models a data value with a Guid inherited from BaseGuidItem plus a Key, a Name and an Indexed
 * flag. All three are created in the constructor and stored with XmlStoragePlace.Attributes.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
	public class BaseDataValue : BaseGuidItem
	{
		public BaseDataValue(string xmlNodeName, bool newReadOnly)
			: base(xmlNodeName, newReadOnly)
		{
			this.Key = new SimpleStringValue("Key", "Key", this, XmlStoragePlace.Attributes);
			this.Name = new SimpleStringValue("Name", "Name", this, XmlStoragePlace.Attributes);
			this.Indexed = new SimpleValue<bool>("Indexed", "Indexed", this, XmlStoragePlace.Attributes);
		}

		/// <summary>
		/// Identity is the Key text, so two data values with the same Key report the same
		/// UniqueObject even though their Guids differ.
		/// </summary>
		public override string UniqueObject
		{
			get { return this.Key.Value; }
		}

		public BaseTypedValue<string> Key { get; private set; }

		public BaseTypedValue<string> Name { get; private set; }

		public BaseTypedValue<bool> Indexed { get; private set; }

		public override string FriendlyName
		{
			get { return StringHelper.FillWith("Data value {0}", this.Name.Value); }
		}
	}
}
