/*
 * Holds the Culture items of its parent container. A child node named Culture becomes a Culture
 * created with the collection's read-only flag, as that flag stands when the factory lambda runs.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class Cultures : BaseTypedItemCollection<Culture>
    {
        public static readonly string XmlNodeName = "Cultures";

        public Cultures(BaseValueItemContainer newParent)
            : base(XmlNodeName, "Cultures", newParent)
        {
            childInfos = new BaseChildInfo[]
            {
                new ChildInfo<Culture>(Culture.XmlNodeName, () => new Culture(ReadOnly)),
            };
        }
        private readonly IEnumerable<BaseTypedItemCollection<Culture>.BaseChildInfo> childInfos;
        protected override IEnumerable<BaseTypedItemCollection<Culture>.BaseChildInfo> ChildInfos { get { return childInfos; } }


        public override string FriendlyName
        {
            get { return "Cultures"; }
        }
    }
}
