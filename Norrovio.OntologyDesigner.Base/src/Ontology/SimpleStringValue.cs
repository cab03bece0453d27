/*
 * A string-typed SimpleValue that passes its name, owner, storage place and default straight to
 * the base.
 */
namespace Norrovio.OntologyDesigner.Base.Ontology
{
    public class SimpleStringValue : SimpleValue<string>
    {
        public SimpleStringValue(string xmlName, string uid, BaseValueItemContainer owner, XmlStoragePlace storagePlace = XmlStoragePlace.Element, string defaultValue = null)
            : base(xmlName, uid, owner, storagePlace, defaultValue)
        {
        }
    }
}
