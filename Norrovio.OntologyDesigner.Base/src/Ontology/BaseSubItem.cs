namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// A fixed part of its parent, saved as a child element named by its xml name.
    /// </summary>
    public abstract class BaseSubItem : BaseItem
    {
        protected BaseSubItem(string xmlName, string uid, BaseValueItemContainer parent)
        {
            XmlName = xmlName;
            Parent = parent;
            parent.AddSubItem(this);
        }

        public BaseValueItemContainer Parent { get; private set; }

        internal override BaseObject ParentObject
        {
            get { return Parent; }
        }
    }
}
