/*
 * Wraps a GlobalizedKeyValues collection for the Python API as an indexable, enumerable list of
 * key-value proxies. Count reads the wrapped collection, GetItem checks the index and wraps one
 * element through GlobalizedKeyValueProxy.Create, and both enumerators pass this collection to
 * CollectionProxyEnumerator.
 */
using System.Collections;
using System.Collections.Generic;
using Common=Norrovio.OntologyDesigner.Common;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using Specialized=Norrovio.OntologyDesigner.Specialized.Ontology;

    public class GlobalizedKeyValuesProxy : BaseProxy<Specialized.GlobalizedKeyValues>, IGlobalizedKeyValuesProxy
    {
        private GlobalizedKeyValuesProxy(Specialized.GlobalizedKeyValues values, ProxyContext context) : base(values, context) { }

        public IEnumerator<IGlobalizedKeyValueProxy> GetEnumerator()
        {
            return new CollectionProxyEnumerator<IGlobalizedKeyValueProxy>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new CollectionProxyEnumerator<IGlobalizedKeyValueProxy>(this);
        }

        public static GlobalizedKeyValuesProxy Create(Specialized.GlobalizedKeyValues values, ProxyContext context)
        {
            return new GlobalizedKeyValuesProxy(values, context);
        }

        public IGlobalizedKeyValueProxy GetItem(int index)
        {
            // Index must be from 0 to Count - 1, otherwise ArgumentOutOfRangeException is thrown;
            // an empty collection rejects every index.
            if (index < 0 || index >= proxiedObject.Count) throw new System.ArgumentOutOfRangeException("index");

            return GlobalizedKeyValueProxy.Create(proxiedObject[index], context);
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
