/*
 * Walks any ICollectionProxy by index, asking it for Count and GetItem at each step, so item
 * proxies are built only when read. Count is read afresh on every step, so the walk follows the
 * collection's current size.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    /// <summary>
    /// An enumerator for collection proxies
    /// </summary>
    internal class CollectionProxyEnumerator<T>: IEnumerator<T> {
        private ICollectionProxy<T> proxy;
        private int currentIndex;

        public CollectionProxyEnumerator( ICollectionProxy<T> proxy ) {
            ObjectHelper.CheckNotNull(proxy, "proxy");
            this.proxy = proxy;
            // Starts before the first item, as IEnumerator requires, so MoveNext must run before
            // Current.
            this.currentIndex = -1;
        }

        public T Current {
            get {
                // Out of range, as before the first MoveNext or past the end, yields default(T)
                // rather than throwing.
                if( currentIndex < 0 || currentIndex >= proxy.Count ) {
                    return default(T);
                }

                return proxy.GetItem(currentIndex);
            }
        }

        public void Dispose() {
            proxy = null;
        }

        object IEnumerator.Current {
            get {
                if( currentIndex < 0 || currentIndex >= proxy.Count ) {
                    return default(T);
                }

                return proxy.GetItem(currentIndex);
            }
        }

        public bool MoveNext() {
            ++currentIndex;
            return currentIndex < proxy.Count;
        }

        public void Reset() {
            currentIndex = -1;        
        }
    }
}
