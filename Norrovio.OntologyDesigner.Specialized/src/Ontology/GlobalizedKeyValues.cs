/*
 * Collection of GlobalizedKeyValue items. It uses the node name Values while its uid is
 * GlobalizedKeyValues, so the two differ, whereas in Changes or Diagrams they are the same.
 */
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class GlobalizedKeyValues : Base.Ontology.BaseTypedItemCollection<GlobalizedKeyValue>
    {
        public static readonly string XmlNodeName = "Values";

        private readonly IEnumerable<BaseChildInfo> childInfos;

        protected override IEnumerable<BaseChildInfo> ChildInfos => childInfos;

        public GlobalizedKeyValues(Base.Ontology.BaseValueItemContainer newParent) : base(XmlNodeName, "GlobalizedKeyValues", newParent)
        {
            // Key nodes are built with the collection's ReadOnly value as read at creation time.
            childInfos = new BaseChildInfo[] {
            new ChildInfo<GlobalizedKeyValue>(GlobalizedKeyValue.XmlNodeName, () => new GlobalizedKeyValue( ReadOnly ) )
            };
        }

        public override string FriendlyName => "Globalized key values";
    }
}
