/*
 * Shows a class's own properties followed by its inherited ones as a single enumerable that raises
 * collection-changed events. Own properties are wrapped in PropertyProxy and kept in the same
 * order as the model collection. Move, Add and Remove update both the model and the proxy list,
 * then raise CollectionChanged. Inherited proxies, changed ones first and then unchanged ones, are
 * fixed at construction and always sit after the own ones. IndexOf, Count and enumeration all use
 * this combined numbering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class PropertiesProxy : IEnumerable<BasePropertyProxy>, INotifyCollectionChanged
    {
        /// <summary>
        /// Enumerates the two live lists as if they were joined. The index starts at -1, so the
        /// first MoveNext lands on element 0.
        /// </summary>
        private class PropertyProxyEnumerator : IEnumerator<BasePropertyProxy>
        {
            private readonly IList<PropertyProxy> propertyProxies;
            private readonly IList<InheritedPropertyProxy> additionalProxies;
            private int index;

            public PropertyProxyEnumerator(IList<PropertyProxy> propertyProxies, IList<InheritedPropertyProxy> additionalProxies)
            {
                this.propertyProxies = propertyProxies;
                this.additionalProxies = additionalProxies;
                index = -1;
            }

            public BasePropertyProxy Current
            {
                get
                {
                    // Indices past the own list fall into the inherited list; with 3 own and 2
                    // inherited, index 4 reads additionalProxies[1].
                    return (index < propertyProxies.Count) ? (BasePropertyProxy)propertyProxies[index] : additionalProxies[index - propertyProxies.Count];
                }
            }

            public void Dispose()
            {
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                index += 1;

                // Returns false once the index reaches the combined count, so two empty lists
                // yield nothing.
                return index < (propertyProxies.Count + additionalProxies.Count);
            }

            public void Reset()
            {
                index = -1;
            }
        }

        private readonly BaseTypedItemCollection<Property> properties;
        /// <summary>
        /// Mirrors properties one to one and in order; Move, Add and Remove each change both lists
        /// so that index i in one matches index i in the other.
        /// </summary>
        private readonly List<PropertyProxy> propertyProxies;
        /// <summary>
        /// Filled only in the constructor; no member adds to it or removes from it afterwards.
        /// </summary>
        private readonly List<InheritedPropertyProxy> additionalProxies;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, args);
            }
        }

        public PropertiesProxy(BaseTypedItemCollection<Property> properties,
            IEnumerable<Property> changedInheritedProperties, 
            IEnumerable<Property> inheritedProperties)
        {
            ObjectHelper.CheckNotNull(properties, "properties");

            this.properties = properties;
            
            // Proxies are created in collection order, which establishes the index match with
            // properties.
            propertyProxies = properties.Select(p => new PropertyProxy(p)).ToList();
            
            additionalProxies = new List<InheritedPropertyProxy>();

            if (changedInheritedProperties != null)
            {
                // Changed inherited properties get the true flag and are added before unchanged
                // ones, so they enumerate first.
                additionalProxies.AddRange(changedInheritedProperties.Select(p => new InheritedPropertyProxy(p, true)));
            }

            if (inheritedProperties != null)
            {
                additionalProxies.AddRange(inheritedProperties.Select(p => new InheritedPropertyProxy(p, false)));
            }
        }

        /// <summary>
        /// Returns a combined index, or -1 when the proxy is null, of another type or not present.
        /// An inherited proxy at position 1 after 3 own proxies gives 4.
        /// </summary>
        internal int IndexOf(BasePropertyProxy selectedProperty)
        {
            int result = -1;

            if (selectedProperty is PropertyProxy)
            {
                result = propertyProxies.IndexOf(selectedProperty as PropertyProxy);
            }
            else if (selectedProperty is InheritedPropertyProxy)
            {
                result = additionalProxies.IndexOf(selectedProperty as InheritedPropertyProxy);
                if (result >= 0)
                {
                    result += propertyProxies.Count;
                }
            }

            return result;
        }

        /// <summary>
        /// Only own proxies can move; inherited proxies, null and the last own proxy all return
        /// false.
        /// </summary>
        internal bool CanMoveDown(BasePropertyProxy selectedProperty)
        {
            return (selectedProperty != null)
               && (selectedProperty is PropertyProxy)
               && propertyProxies.Contains(selectedProperty)
               && (propertyProxies.IndexOf(selectedProperty as PropertyProxy) < (propertyProxies.Count - 1));
        }

        internal bool CanMoveUp(BasePropertyProxy selectedProperty)
        {
            return (selectedProperty != null)
               && (selectedProperty is PropertyProxy)
               && propertyProxies.Contains(selectedProperty)
               && (propertyProxies.IndexOf(selectedProperty as PropertyProxy) > 0);
        }

        /// <summary>
        /// Both indices must lie within the own proxies. The model is moved first and the proxy
        /// list is then rearranged the same way, so the pair stays aligned. The event reports the
        /// moved proxy with its new and old index.
        /// </summary>
        internal void Move(int oldIndex, int newIndex)
        {
            if ((oldIndex < 0) || (oldIndex >= propertyProxies.Count))
            {
                throw new ArgumentOutOfRangeException("oldIndex", "Moving can be performed only among propertyProxies!");
            }

            if ((newIndex < 0) || (newIndex >= propertyProxies.Count))
            {
                throw new ArgumentOutOfRangeException("newIndex", "Moving can be performed only among propertyProxies!");
            }

            properties.Move(oldIndex, newIndex);

            PropertyProxy movedProxy = propertyProxies[oldIndex];
            propertyProxies.RemoveAt(oldIndex);
            propertyProxies.Insert(newIndex, movedProxy);

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                                    NotifyCollectionChangedAction.Move, movedProxy, newIndex, oldIndex));
        }

        internal void Add(PropertyProxy item)
        {
            ObjectHelper.CheckNotNull(item, "item");
            // An exact type check rejects derived proxy types, so only plain own properties enter
            // the mirrored list.
            if (item.GetType() != typeof(PropertyProxy))
            {
                throw new InvalidOperationException("Internal error: only items of type PropertyProxy can be added (no derived)");
            }

            propertyProxies.Add(item);
            // The item is appended to both lists at once, which keeps the index match.
            properties.Add(item.ProxiedObject);

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }

        internal bool Remove(PropertyProxy item)
        {
            ObjectHelper.CheckNotNull(item, "item");
            if (item.GetType() != typeof(PropertyProxy))
            {
                throw new InvalidOperationException("Internal error: only items of type PropertyProxy can be removed (no derived)");
            }

            // The index is taken before removal because the Remove event needs the old position.
            int itemIndex = propertyProxies.IndexOf(item);
            if (itemIndex >= 0)
            {
                propertyProxies.Remove(item);
                properties.Remove(item.ProxiedObject);
                // The removed model object is disposed here, so the proxy must not be reused after
                // a successful removal.
                item.ProxiedObject.Dispose();

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, itemIndex));
                
                return true;
            }

            return false;
        }

        #region IEnumerable
        public IEnumerator<BasePropertyProxy> GetEnumerator()
        {
            return new PropertyProxyEnumerator(propertyProxies, additionalProxies);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion // IEnumerable

        /// <summary>
        /// Includes both own and inherited proxies, matching what enumeration yields.
        /// </summary>
        public int Count
        {
            get { return propertyProxies.Count + additionalProxies.Count; }
        }
    }
}
