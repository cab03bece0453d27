/*
 * Common base for named settings: each setting is identified by its Key text, which also serves as
 * its UniqueObject and display text, and it carries a Type value beside the key.
 */
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public abstract class BaseSetting : BaseCollectionItem
    {
        public override string UniqueObject
        {
            get { return Key.Value; }
        }

        public BaseTypedValue<string> Key { get; private set; }
        public BaseTypedValue<SettingTypes> Type { get; private set; }

        public BaseSetting(string xmlNodeName, bool newReadOnly)
            : base(xmlNodeName, newReadOnly)
        {
            Key = new SimpleStringValue("Key", "Key", this);
            // Type is kept in XmlStoragePlace.NewDocument and starts as SettingTypes.Add, while
            // Key uses the shorter constructor and its default storage place.
            Type = new SimpleValue<SettingTypes>("Type", "Type", this, XmlStoragePlace.NewDocument, SettingTypes.Add);
        }

        public override string FriendlyName
        {
            get { return "Setting " + Key.Value; }
        }
    }
}
