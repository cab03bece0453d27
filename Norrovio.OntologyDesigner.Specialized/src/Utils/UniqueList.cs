using System;
using System.Collections;
using System.Collections.Generic;
namespace Norrovio.OntologyDesigner.Specialized.Utils
{
    /// <summary>
    /// Set backed by a Dictionary that maps each key to itself, so Get returns the stored instance
    /// equal to a probe. This matters when equality does not mean identity.
    /// </summary>
    [Serializable]
    public class UniqueList<T> : IEnumerable<T>
    {
        private Dictionary<T, T> _dic;

        /// <summary>
        /// Creates an empty unique list
        /// </summary>
        public UniqueList()
        {
            _dic = new Dictionary<T, T>();
        }

        /// <summary>
        /// Creates an empty unique list with the specified equality comparer
        /// </summary>
        public UniqueList(IEqualityComparer<T> comparer)
        {
            _dic = new Dictionary<T, T>(comparer);
        }

        /// <summary>
        /// Creates a unique list containing the provided enumerable
        /// </summary>
        public UniqueList(IEnumerable<T> list)
        {
            // A duplicate in the input throws ArgumentException.
            _dic = new Dictionary<T, T>();
            foreach (T item in list) {
                _dic.Add(item, item);
            }
        }

        /// <summary>
        /// Creates a unique list containing the provided item(s)
        /// </summary>
        public UniqueList(params T[] item)
        {
            _dic = new Dictionary<T, T>();
            foreach (T v in item) {
                _dic.Add(v, v);
            }
        }

        /// <summary>
        /// Creates a unique list containing the provided enumerable(s)
        /// </summary>
        public UniqueList(params IEnumerable<T>[] list)
        {
            _dic = new Dictionary<T, T>();
            foreach (IEnumerable<T> item in list) {
                if (item != null) {
                    foreach (T i in item) {
                        _dic.Add(i, i);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a unique list containing the provided item
        /// </summary>
        public UniqueList(T firstItem)
        {
            _dic = new Dictionary<T, T>();
            _dic.Add(firstItem, firstItem);
        }

        /// <summary>
        /// Creates a unique list containing the provided item with the specified equality comparer
        /// </summary>
        public UniqueList(T firstItem, IEqualityComparer<T> comparer)
        {
            _dic = new Dictionary<T, T>(comparer);
            _dic.Add(firstItem, firstItem);
        }

        /// <summary>
        /// Creates a unique list containing the provided enumerable with the specified equality comparer
        /// </summary>
        public UniqueList(IEnumerable<T> list, IEqualityComparer<T> comparer)
        {
            _dic = new Dictionary<T, T>(comparer);
            foreach (T item in list) {
                _dic.Add(item, item);
            }
        }

        /// <summary>
        /// Returns the list as an array
        /// </summary>
        public T[] ToArray()
        {
            // Order follows Dictionary key order, which in practice is insertion order only while
            // nothing has been removed.
            T[] ret = new T[_dic.Count];
            _dic.Keys.CopyTo(ret, 0);
            return ret;
        }

        /// <summary>
        /// Returns whether or not the current instance contains the provided key
        /// </summary>
        public bool Contains(T key)
        {
            return _dic.ContainsKey(key);
        }

        /// <summary>
        /// Gets the number of entries in the list
        /// </summary>
        public int Count
        {
            get { return _dic.Count; }
        }

        /// <summary>
        /// Returns the key exactly as specified or throws an exception
        /// </summary>
        public T Get(T key)
        {
            return _dic[key];
        }

        /// <summary>
        /// Removes the provided key or does nothing
        /// </summary>
        public void Remove(T key)
        {
            _dic.Remove(key);
        }

        /// <summary>
        /// Adds the separated key(s) if it does not already exist
        /// </summary>
        public void AddIfNew(T key)
        {
            if (!Contains(key)) {
                _dic.Add(key, key);
            }
        }

        /// <summary>
        /// Adds the key or throws an exception
        /// </summary>
        public void Add(T key)
        {
            // Wraps the duplicate key error with the key text; a null key throws from key.ToString
            // inside the handler.
            try {
                _dic.Add(key, key);
            }
            catch (Exception ex) {
                throw new Exception("Could not add key \"" + key.ToString() + "\" to unique list. ", ex);
            }
        }

        /// <summary>
        /// Adds the provided list to the current instance
        /// </summary>
        public void Add(UniqueList<T> list)
        {
            foreach (T item in list) {
                if (!this.Contains(item)) {
                    _dic.Add(item, item);
                }
            }
        }

        /// <summary>
        /// Gets the first element in the list or throws an exception if there are no elements
        /// </summary>
        public T GetFirst()
        {
            foreach (T item in _dic.Keys) {
                return item;
            }
            throw new Exception("List is empty. ");
        }

        /// <summary>
        /// Gets the last element in the list or throws an exception if there are no elements
        /// </summary>
        public T GetLast()
        {
            if (_dic.Count == 0) {
                throw new Exception("List is empty. ");
            }
            T last = default(T);
            foreach (var item in _dic.Keys) {
                last = item;
            }
            return last;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _dic.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _dic.Keys.GetEnumerator();
        }

        /// <summary>
        /// Duplicates the current instance
        /// </summary>
        public UniqueList<T> Duplicate()
        {
            UniqueList<T> ret = new UniqueList<T>(_dic.Comparer);
            foreach (T v in this) {
                ret.Add(v);
            }
            return ret;
        }

        /// <summary>
        /// Returns the current instance as a list
        /// </summary>
        public List<T> ToList()
        {
            List<T> ret = new List<T>();
            foreach (T v in this) {
                ret.Add(v);
            }
            return ret;
        }

        /// <summary>
        /// Returns whether or not two instances are equal 
        /// </summary>
        public bool IsEqual(UniqueList<T> l)
        {
            // Compares in enumeration order, so the same items in a different order count as
            // unequal.
            if (l.Count != this.Count) return false;
            T[] asA = this.ToArray();
            T[] asB = l.ToArray();
            for (int i = 0; i < asA.Length; i++) {
                if (!EqualityComparer<T>.Default.Equals(asA[i], asB[i])) return false;
            }
            return true;
        }
    }
}
