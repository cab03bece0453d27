/*
 * Wraps an EnumFlagEntries collection for the Python API as an indexable, enumerable list of flag
 * entry proxies. Count reads the wrapped collection, GetItem checks the index and wraps one entry
 * through EnumFlagEntryProxy.Create, and both enumerators pass this collection to
 * CollectionProxyEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class EnumFlagEntriesProxy : BaseProxy<EnumFlagEntries>, IEnumFlagEntriesProxy
    {
        private EnumFlagEntriesProxy(EnumFlagEntries entries, ProxyContext context) : base(entries, context) { }

        public IEnumerator<IEnumFlagEntryProxy> GetEnumerator()
        {
            return new CollectionProxyEnumerator<IEnumFlagEntryProxy>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new CollectionProxyEnumerator<IEnumFlagEntryProxy>(this);
        }

        public static IEnumFlagEntriesProxy Create(EnumFlagEntries entries, ProxyContext context)
        {
            return new EnumFlagEntriesProxy(entries, context);
        }

        public IEnumFlagEntryProxy GetItem(int index)
        {
            // Index must be from 0 to Count - 1, otherwise ArgumentOutOfRangeException is thrown;
            // an empty collection rejects every index.
            if (index < 0 || index >= proxiedObject.Count) throw new ArgumentOutOfRangeException("index");

            return EnumFlagEntryProxy.Create(proxiedObject[index], context);
        }

        public int Count
        {
            get
            {
                return proxiedObject.Count;
            }
        }
    }
}
