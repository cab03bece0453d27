/*
 * Collection of EnumFlagEntry items under a parent, with EnumFlagEntries as both node name and
 * uid.
 */
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class EnumFlagEntries : Base.Ontology.BaseTypedItemCollection<EnumFlagEntry>
    {
        public static readonly string XmlNodeName = "EnumFlagEntries";

        private readonly IEnumerable<BaseChildInfo> childInfos;

        protected override IEnumerable<BaseChildInfo> ChildInfos => childInfos;

        public EnumFlagEntries(Base.Ontology.BaseValueItemContainer newParent) : base(XmlNodeName, "EnumFlagEntries", newParent)
        {
            // Only EnumFlagEntry nodes have a factory here. Each new entry takes the collection's
            // ReadOnly value as it stands when the lambda runs.
            childInfos = new BaseChildInfo[] { new ChildInfo<EnumFlagEntry>(EnumFlagEntry.XmlNodeName, () => new EnumFlagEntry(ReadOnly))
            };
        }

        public override string FriendlyName => "Enum flag entries";
    }
}
