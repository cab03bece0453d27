/*
 * A collection of content classes owned by a parent container. It recognises one child node type,
 * ContentClass, and builds each child with the collection's read-only flag as read when the
 * factory runs.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class ContentClasses : BaseTypedItemCollection<ContentClass>
    {
        public static readonly string XmlNodeName = "ContentClasses";
        
        public ContentClasses(BaseValueItemContainer newParent) 
            : base(XmlNodeName, "ContentClasses", newParent)
        {
            childInfos = new BaseChildInfo[]
            {
                new ChildInfo<ContentClass>(ContentClass.XmlNodeName, () => new ContentClass(ReadOnly)),
            }; 			
        }
        /// <summary>
        /// This field is set in the constructor body, which runs after the base constructor, so
        /// ChildInfos yields null before that point.
        /// </summary>
        private readonly IEnumerable<BaseTypedItemCollection<ContentClass>.BaseChildInfo> childInfos; 
        protected override IEnumerable<BaseTypedItemCollection<ContentClass>.BaseChildInfo> ChildInfos { get { return childInfos; } }



        public override string FriendlyName
        {
            get { return "Content classes"; }
        }
    }
}
