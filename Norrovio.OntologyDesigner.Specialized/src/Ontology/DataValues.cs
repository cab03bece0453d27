/*
 * Holds data values of several kinds in one collection typed as BaseDataValue, choosing the
 * concrete type from each child's XML node name.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class DataValues : BaseTypedItemCollection<BaseDataValue>
    {
        public static readonly string XmlNodeName = "DataValues";

        public DataValues(BaseValueItemContainer newParent)
            : base(XmlNodeName, "DataValues", newParent)
        {
            // There are seven entries, one per node name: Boolean, DateTime, Float, Int,
            // LongString, ShortString and EnumFlags data values. A child node whose name matches
            // BooleanDataValue.XmlNodeName, for example, is built as a BooleanDataValue. Every
            // factory passes the collection's ReadOnly flag, and a further kind of data value
            // would need its own entry in this list to be built here.
            childInfos = new BaseChildInfo[]
            {
                new ChildInfo<BooleanDataValue>(BooleanDataValue.XmlNodeName, () => new BooleanDataValue(ReadOnly)),
                new ChildInfo<DateTimeDataValue>(DateTimeDataValue.XmlNodeName, () => new DateTimeDataValue(ReadOnly)),
                new ChildInfo<FloatDataValue>(FloatDataValue.XmlNodeName, () => new FloatDataValue(ReadOnly)),
                new ChildInfo<IntDataValue>(IntDataValue.XmlNodeName, () => new IntDataValue(ReadOnly)),
                new ChildInfo<LongStringDataValue>(LongStringDataValue.XmlNodeName, () => new LongStringDataValue(ReadOnly)),
                new ChildInfo<ShortStringDataValue>(ShortStringDataValue.XmlNodeName, () => new ShortStringDataValue(ReadOnly)),
                new ChildInfo<EnumFlagsDataValue>(EnumFlagsDataValue.XmlNodeName, () => new EnumFlagsDataValue(ReadOnly))
            };
        }
        private readonly IEnumerable<BaseTypedItemCollection<BaseDataValue>.BaseChildInfo> childInfos;
        protected override IEnumerable<BaseTypedItemCollection<BaseDataValue>.BaseChildInfo> ChildInfos { get { return childInfos; } }



        public override string FriendlyName
        {
            get { return "Data values"; }
        }
    }
}
