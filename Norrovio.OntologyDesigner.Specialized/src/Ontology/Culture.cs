/*
 * Describes one culture by its numeric LCID and its Name, both stored as XML attributes.
 */
using System.Xml;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class Culture : BaseCollectionItem
    {
        public static string XmlNodeName = "Culture";

        public Culture(bool readOnly = false)
            : base(XmlNodeName, readOnly)
        {
            LCID = new SimpleValue<int>("LCID", "LCID", this, XmlStoragePlace.XmlAttribute);
            Name = new SimpleStringValue("Name", "Name", this, XmlStoragePlace.XmlAttribute);
        }


        /// <summary>
        /// The key is the LCID as text, so two cultures with the same LCID count as the same
        /// object; for example, an LCID of 7 gives "7".
        /// </summary>
        public override string UniqueObject { get { return LCID.Value.ToString(); } }



        public BaseTypedValue<int> LCID { get; private set; }
        public BaseTypedValue<string> Name { get; private set; }


        public override string FriendlyName
        {
            get { return "Culture " + Name; }
        }
    }
}
