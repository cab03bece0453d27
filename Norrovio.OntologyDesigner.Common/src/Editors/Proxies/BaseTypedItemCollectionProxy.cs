/*
 * Wraps a model collection with a parallel list of proxy items. The two stay index-aligned: the
 * proxies are created in model order, and each mutation applies to both lists and then raises
 * CollectionChanged so bound views update. Changes made to the model collection directly,
 * bypassing this class, are not mirrored into the proxy list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class BaseTypedItemCollectionProxy<ObjectType, ProxyItemType> : ICollection<ProxyItemType>, INotifyCollectionChanged
        where ObjectType : BaseCollectionItem
        where ProxyItemType : BaseItemProxy<ObjectType>
    {
        /// <summary>
        /// The model-side collection; its order must match proxyItems index for index.
        /// </summary>
        private BaseTypedItemCollection<ObjectType> collection;
        private List<ProxyItemType> proxyItems;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, args);
            }
        }

        /// <summary>
        /// createFn runs once per existing model item, in index order. If it returns null,
        /// construction aborts with an exception.
        /// </summary>
        public BaseTypedItemCollectionProxy(BaseTypedItemCollection<ObjectType> collection, Func<ObjectType, ProxyItemType> createFn)
        {
            ObjectHelper.CheckNotNull(collection, "collection");
            this.collection = collection;
            this.proxyItems = new List<ProxyItemType>();
            for (int i = 0; i < collection.Count; ++i)
            {
                var proxyItem = createFn(collection[i]);
                if (proxyItem == null)
                {
                    throw new InvalidOperationException("Internal error: invalid createFn!");
                }
                proxyItems.Add(proxyItem);
            }
        }

        #region Implementation of IEnumerable

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return proxyItems.GetEnumerator();
        }

        #endregion

        #region Implementation of ICollection<ProxyItemType>

        public void Add(ProxyItemType item)
        {
            ObjectHelper.CheckNotNull(item, "item");
            proxyItems.Add(item);
            // The proxy is appended before the model object, so both lists grow at the same end;
            // the Add event carries the item but no index.
            collection.Add(item.ProxiedObject);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }

        public void Clear()
        {
            // Both lists are emptied and a single Reset is raised, so listeners must rebuild
            // rather than expect per-item removals.
            collection.Clear();
            this.proxyItems.Clear();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(ProxyItemType item)
        {
            // Membership is checked on the proxy list, so a different proxy wrapping the same
            // model object is not found.
            return this.proxyItems.Contains(item);
        }

        public void CopyTo(ProxyItemType[] array, int arrayIndex)
        {
            // The array must hold every proxy from arrayIndex on. For length 5 and 3 proxies,
            // arrayIndex 2 passes (5 - 3 - 2 = 0), while 3 throws (-1).
            if (array.Length - this.proxyItems.Count - arrayIndex < 0)
            {
                throw new ArgumentException("Array is not big enough!", "array");
            }
            for (int i = 0; i < this.proxyItems.Count; ++i)
            {
                array[i + arrayIndex] = this.proxyItems[i];
            }
        }

        public int Count
        {
            get { return this.proxyItems.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(ProxyItemType item)
        {
            // The index is taken before removal because the Remove event must report where the
            // item was.
            var removedItemIndex = this.proxyItems.IndexOf(item);
            if (removedItemIndex >= 0)
            {
                this.proxyItems.Remove(item);
                this.collection.Remove(item.ProxiedObject);
                // The removed model object is disposed after it leaves the collection, so neither
                // it nor its proxy should be added back.
                item.ProxiedObject.Dispose();
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, removedItemIndex));
                return true;
            }
            else
            {
                return false;
            }
        }

        public new System.Collections.Generic.IEnumerator<ProxyItemType> GetEnumerator()
        {
            return proxyItems.GetEnumerator();
        }
        #endregion


        /// <summary>
        /// Both indices must refer to existing positions. The model collection is moved first, then
        /// the proxy list is reordered the same way; for [a, b, c], Move(0, 2) gives [b, c, a] and
        /// reports a moving from 0 to 2.
        /// </summary>
        internal void Move(int oldIndex, int newIndex)
        {
            if(oldIndex < 0 || oldIndex >= proxyItems.Count)
            {
                throw new IndexOutOfRangeException("oldIndex");
            }
            if(newIndex < 0 || newIndex >= proxyItems.Count)
            {
                throw new IndexOutOfRangeException("newIndex");
            }
            collection.Move(oldIndex, newIndex);
            var movedItem = proxyItems[oldIndex];
            proxyItems.RemoveAt(oldIndex);
            proxyItems.Insert(newIndex, movedItem);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, movedItem, newIndex, oldIndex));
        }

        /// <summary>
        /// Searches the proxy list, whose positions match the model collection's.
        /// </summary>
        public int IndexOf(ProxyItemType proxy)
        {
            return this.proxyItems.IndexOf(proxy);
        }

        #region INotifyCollectionChanged Members

        /// <summary>
        /// Raised synchronously after each mutation, once both lists are consistent.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion
    }
}
