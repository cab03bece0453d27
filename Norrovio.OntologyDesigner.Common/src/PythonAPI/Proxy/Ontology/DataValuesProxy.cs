/*
 * Wraps a DataValues collection for the Python API as an indexable, enumerable list of data value
 * proxies. Count reads straight from the wrapped collection, GetItem checks the index and wraps
 * one element through DataValueProxy.Create, and both enumerators hand this collection to
 * CollectionProxyEnumerator.
 */
using System.Collections;
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using Specialized = Norrovio.OntologyDesigner.Specialized.Ontology;

    public class DataValuesProxy : BaseProxy<Specialized.DataValues>, IDataValuesProxy
    {
        /// <summary>
        /// Private, so instances come only from Create.
        /// </summary>
        private DataValuesProxy(Specialized.DataValues item, ProxyContext context) : base(item, context) { }

        public IEnumerator<IDataValueProxy> GetEnumerator()
        {
            return new CollectionProxyEnumerator<IDataValueProxy>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new CollectionProxyEnumerator<IDataValueProxy>(this);
        }

        public static DataValuesProxy Create(Specialized.DataValues item, ProxyContext context)
        {
            return new DataValuesProxy(item, context);
        }

        public IDataValueProxy GetItem(int index)
        {
            // Valid indexes run from 0 to Count - 1; a negative index, or one equal to Count or
            // above, throws ArgumentOutOfRangeException, so an empty collection rejects every
            // index.
            if (index < 0 || index >= proxiedObject.Count) throw new System.ArgumentOutOfRangeException("index");

            return DataValueProxy.Create(proxiedObject[index], context);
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
