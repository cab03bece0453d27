/*
 * One flag of an enum-flags value, made of a Suffix string and a guid attribute.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class EnumFlagEntry : BaseCollectionItem
    {
        public static readonly string XmlNodeName = "EnumFlagEntry";

        public EnumFlagEntry(bool readOnly = false) : base(XmlNodeName, readOnly)
        {
            Suffix = new SimpleStringValue("Suffix", "Suffix", this);
            Guid = new GuidAttributeValue(this);
        }

        /// <summary>
        /// The suffix, not the guid, is the identifying value, so two entries with the same suffix
        /// give the same UniqueObject whatever their guids.
        /// </summary>
        public override string UniqueObject { get { return Suffix.Value; } }
        public override string FriendlyName { get { return "Enum flag " + Suffix.Value; } }

        public SimpleStringValue Suffix { get; private set; }
        public GuidAttributeValue Guid { get; private set; }
    }
}
