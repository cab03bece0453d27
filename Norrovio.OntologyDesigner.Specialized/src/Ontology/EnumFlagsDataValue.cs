/*
 * Data value whose content is a list of flag entries, held in an EnumFlagEntries collection that
 * it creates with itself as parent.
 */
namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class EnumFlagsDataValue : BaseDataValue
    {
        public static readonly string XmlNodeName = "EnumFlags";

        public EnumFlagsDataValue(bool readOnly = false) : base(XmlNodeName, readOnly)
        {
            EnumFlagEntries = new EnumFlagEntries(this);
        }

        public EnumFlagEntries EnumFlagEntries { get; private set; }
    }
}
