/*
 * Holds the list of content class changes, turning each child XML node named ContentClassChange
 * into a new ContentClassChange item.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class ContentClassChanges : BaseTypedItemCollection<ContentClassChange>
    {
        public static readonly string XmlNodeName = "ContentClassChanges";
        
        public ContentClassChanges(BaseValueItemContainer newParent) 
            : base(XmlNodeName, "ContentClassChanges", newParent)
        {
            // The factory lambda reads ReadOnly when it runs, not when it is built. Each child
            // therefore takes the collection's read-only flag as it stands at the moment the child
            // is created.
            childInfos = new BaseChildInfo[]
            {
                new ChildInfo<ContentClassChange>(ContentClassChange.XmlNodeName, () => new ContentClassChange(ReadOnly)),
            }; 			
        }
        private readonly IEnumerable<BaseTypedItemCollection<ContentClassChange>.BaseChildInfo> childInfos; 
        protected override IEnumerable<BaseTypedItemCollection<ContentClassChange>.BaseChildInfo> ChildInfos { get { return childInfos; } }



        public override string FriendlyName
        {
            get { return "Content classes"; }
        }
    }
}
