/*
 * Records one change as three string values: an installation id, an item guid and a UTC time text.
 * All three are created on construction with this change as owner.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class Change : Base.Ontology.BaseCollectionItem
    {
        public static readonly string XmlNodeName = "Change";

        public Change(bool newReadOnly) : base(XmlNodeName, newReadOnly)
        {
            InstallationId = new Base.Ontology.SimpleStringValue("InstallationId", "InstallationId", this);
            ItemGuid = new Base.Ontology.SimpleStringValue("ItemGuid", "ItemGuid", this);
            WhenUtc = new Base.Ontology.SimpleStringValue("WhenUtc", "WhenUtc", this);
        }

        /// <summary>
        /// The identifying value is the WhenUtc text alone; InstallationId and ItemGuid play no
        /// part in it, and an unset time gives whatever WhenUtc.Value returns.
        /// </summary>
        public override string UniqueObject => WhenUtc.Value;

        public Base.Ontology.BaseTypedValue<string> InstallationId { get; private set; }
        public Base.Ontology.BaseTypedValue<string> ItemGuid { get; private set; }
        public Base.Ontology.BaseTypedValue<string> WhenUtc { get; private set; }

        public override string FriendlyName => "Change " + WhenUtc.Value;
    }
}
