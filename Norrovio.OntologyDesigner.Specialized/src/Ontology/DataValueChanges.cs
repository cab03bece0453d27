/*
 * A collection of DataValueChange items, keyed by the DataValueChange node name. Each child is
 * created through the factory below with the collection's read-only flag.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class DataValueChanges : BaseTypedItemCollection<DataValueChange>
    {
        public static readonly string XmlNodeName = "DataValueChanges";

        public DataValueChanges(BaseValueItemContainer newParent)
            : base(XmlNodeName, "DataValueChanges", newParent)
        {
            // The factory must pass ReadOnly explicitly, because the DataValueChange constructor
            // has no default for it.
            childInfos = new BaseChildInfo[]
            {
                new ChildInfo<DataValueChange>(DataValueChange.XmlNodeName, () => new DataValueChange(ReadOnly))
            };
        }
        private readonly IEnumerable<BaseTypedItemCollection<DataValueChange>.BaseChildInfo> childInfos;
        protected override IEnumerable<BaseTypedItemCollection<DataValueChange>.BaseChildInfo> ChildInfos { get { return childInfos; } }



        public override string FriendlyName
        {
            get { return "Data values"; }
        }
    }
}
