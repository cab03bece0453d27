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
            Uid = uid;
            Parent = parent;
            parent.AddSubItem(this);
        }

        public string Uid { get; private set; }

        public BaseValueItemContainer Parent { get; private set; }

        internal override BaseObject ParentObject
        {
            get { return Parent; }
        }
    }
}
