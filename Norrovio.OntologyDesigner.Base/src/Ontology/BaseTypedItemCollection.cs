/*
 * Keeps an ordered list of items of one type, attaching each through InsertItem and detaching
 * through RemoveItemAt, which set or clear the item's ParentCollection. The public Add, Remove,
 * RemoveAt, Move and Clear first refuse a read-only collection, then change the list and, when an
 * editable definition is above, record the change for undo. Loading, undo and resolvers use the
 * silent internal members instead. On load each child element is matched by name against
 * ChildInfos to make an item, and saving writes one child element per item in list order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// A collection of items of type T. On load each child element becomes an item made by the
    /// child info registered for its name; elements with no child info are skipped.
    /// </summary>
    public abstract class BaseTypedItemCollection<T> : BaseItemCollection, IEnumerable<T> where T : BaseCollectionItem
    {
        /// <summary>
        /// Maps an element name to a factory of items.
        /// </summary>
        public abstract class BaseChildInfo
        {
            protected BaseChildInfo(string xmlNodeName)
            {
                XmlNodeName = xmlNodeName;
            }

            public string XmlNodeName { get; private set; }

            public abstract T Create();
        }

        public class ChildInfo<C> : BaseChildInfo where C : T
        {
            private readonly Func<C> factory;

            public ChildInfo(string xmlNodeName, Func<C> factory)
                : base(xmlNodeName)
            {
                this.factory = factory;
            }

            public override T Create()
            {
                return factory();
            }
        }

        /// <summary>
        /// Holds only items whose ParentCollection is this collection; the internal insert and
        /// remove keep that link in step.
        /// </summary>
        private readonly List<T> items = new List<T>();

        protected BaseTypedItemCollection(string xmlName, string uid, BaseValueItemContainer parent)
            : base(xmlName, uid, parent)
        {
        }

        /// <summary>
        /// Set by the derived constructor, so it is not read before that has run.
        /// </summary>
        protected abstract IEnumerable<BaseChildInfo> ChildInfos { get; }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        public void Add(T item)
        {
            CheckUserChange();
            // An item can belong to one collection at a time, so an item already in this or any
            // other collection is refused.
            if (item.ParentCollection != null || item.IsDisposed)
            {
                throw new InvalidOperationException("Cannot add an item that is already in a collection or disposed!");
            }
            // The item is inserted before recording because RecordAdd finds its position through
            // IndexOf.
            InsertItem(items.Count, item);
            BaseDefinition definition = RecordingDefinition();
            if (definition != null)
            {
                definition.RecordAdd(this, item);
            }
        }

        public bool Remove(T item)
        {
            CheckUserChange();
            int index = items.IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            BaseDefinition definition = RecordingDefinition();
            if (definition != null)
            {
                // Recorded before removal because RecordRemove reads the item's name through
                // ItemAt(index) while it is still in the list.
                definition.RecordRemove(this, index);
            }
            RemoveItemAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            // An index outside the list throws from the list indexer before anything is checked or
            // changed.
            Remove(items[index]);
        }

        public void Move(int oldIndex, int newIndex)
        {
            CheckUserChange();
            // Recorded after the move because RecordMove reads the item at newIndex.
            MoveItem(oldIndex, newIndex);
            BaseDefinition definition = RecordingDefinition();
            if (definition != null)
            {
                definition.RecordMove(this, oldIndex, newIndex);
            }
        }

        /// <summary>
        /// Removes every item; the removed items are not disposed.
        /// </summary>
        public void Clear()
        {
            CheckUserChange();
            BaseDefinition definition = RecordingDefinition();
            if (definition != null)
            {
                // Recorded before the removal, since RecordClear needs the count and groups one
                // removal per item into a single entry; with no items nothing is recorded.
                definition.RecordClear(this, items.Count);
            }
            while (items.Count > 0)
            {
                // Removes from the end, the same order RecordClear records, so no remaining index
                // shifts.
                RemoveItemAt(items.Count - 1);
            }
        }

        public override IList AsIList()
        {
            return items.AsReadOnly();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal override BaseCollectionItem CreateItem(string xmlNodeName)
        {
            foreach (BaseChildInfo childInfo in ChildInfos)
            {
                // The first child info with a matching name wins; a name with none gives null and
                // the element is skipped.
                if (childInfo.XmlNodeName == xmlNodeName)
                {
                    return childInfo.Create();
                }
            }
            return null;
        }

        internal override int IndexOf(BaseCollectionItem item)
        {
            // An item that is not a T is looked up as null.
            return items.IndexOf(item as T);
        }

        internal override BaseCollectionItem ItemAt(int index)
        {
            return items[index];
        }

        internal override void InsertItem(int index, BaseCollectionItem item)
        {
            // The cast throws for an item of another type before the list is changed.
            items.Insert(index, (T)item);
            item.ParentCollection = this;
        }

        internal override BaseCollectionItem RemoveItemAt(int index)
        {
            T item = items[index];
            items.RemoveAt(index);
            item.ParentCollection = null;
            return item;
        }

        internal override void MoveItem(int oldIndex, int newIndex)
        {
            // newIndex is a position in the final list: moving 0 to 2 in [A,B,C] removes A to give
            // [B,C], then inserts to give [B,C,A].
            T item = items[oldIndex];
            items.RemoveAt(oldIndex);
            items.Insert(newIndex, item);
        }

        /// <summary>
        /// Each child element becomes an item, attached before its content loads, so its values
        /// can already walk up to their parents.
        /// </summary>
        internal override void LoadContent(XmlDocument xmlDoc, XmlNode node, BaseLoadingContext context)
        {
            // The collection's own values load first; only then are its child elements read.
            base.LoadContent(xmlDoc, node, context);
            foreach (XmlNode child in node.ChildNodes)
            {
                // Text and comment nodes are not elements and never become items.
                BaseCollectionItem item = child is XmlElement ? CreateItem(child.Name) : null;
                if (item != null)
                {
                    // Inserting first lets GetDefinition and ReadOnly walk up from the item while
                    // its content loads.
                    InsertItem(items.Count, item);
                    item.LoadContent(xmlDoc, child, context);
                }
            }
        }

        internal override void SaveContent(XmlDocument xmlDoc, XmlNode node)
        {
            base.SaveContent(xmlDoc, node);
            foreach (T item in items)
            {
                node.AppendChild(item.SaveToElement(xmlDoc));
            }
        }

        internal override void InternalDispose()
        {
            base.InternalDispose();
            // The disposed items stay in the list and keep their ParentCollection.
            foreach (T item in items)
            {
                item.Dispose();
            }
        }

        private void CheckUserChange()
        {
            // ReadOnly follows the parent chain up to the nearest item or definition carrying its
            // own flag.
            if (ReadOnly)
            {
                throw new InvalidOperationException("Cannot change " + XmlName + ": the collection is read-only!");
            }
        }

        /// <summary>
        /// The definition that records a change of this collection, or null when it is detached.
        /// </summary>
        private BaseDefinition RecordingDefinition()
        {
            BaseDefinition definition = GetDefinition();
            // Also null under a read-only definition, so a change allowed there is made without
            // history.
            return definition != null && !definition.ReadOnly ? definition : null;
        }
    }
}
