using System.Collections;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// A sub item holding an ordered list of collection items, saved as one child element per item.
    /// </summary>
    public abstract class BaseItemCollection : BaseSubItem
    {
        protected BaseItemCollection(string xmlName, string uid, BaseValueItemContainer parent)
            : base(xmlName, uid, parent)
        {
        }

        /// <summary>
        /// A read-only view of the items.
        /// </summary>
        public abstract IList AsIList();

        /// <summary>
        /// Creates an item through the child info registered for the element name; null when there
        /// is none.
        /// </summary>
        internal abstract BaseCollectionItem CreateItem(string xmlNodeName);

        internal abstract int IndexOf(BaseCollectionItem item);

        internal abstract BaseCollectionItem ItemAt(int index);

        /// <summary>
        /// Attaches an item silently: no read-only check and no history.
        /// </summary>
        internal abstract void InsertItem(int index, BaseCollectionItem item);

        /// <summary>
        /// Detaches the item at the index silently and returns it.
        /// </summary>
        internal abstract BaseCollectionItem RemoveItemAt(int index);

        internal abstract void MoveItem(int oldIndex, int newIndex);
    }
}
