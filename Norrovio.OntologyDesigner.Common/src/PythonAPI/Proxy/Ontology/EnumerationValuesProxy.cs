/*
 * Wraps an EnumerationValues collection for the Python API as an indexable, enumerable list of
 * value proxies. GetItem checks the index and passes the element to EnumerationValueProxy.Create,
 * which picks the native or custom proxy for each element separately; Count reads the wrapped
 * collection and both enumerators pass this collection to CollectionProxyEnumerator.
 */
using System.Collections;
using System.Collections.Generic;
using Common=Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class EnumerationValuesProxy : BaseProxy<EnumerationValues>, IEnumerationValuesProxy
    {
        private EnumerationValuesProxy(EnumerationValues item, ProxyContext context) : base(item, context) { }

        public IEnumerator<IEnumerationValueProxy> GetEnumerator()
        {
            return new CollectionProxyEnumerator<IEnumerationValueProxy>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new CollectionProxyEnumerator<IEnumerationValueProxy>(this);
        }

        public static EnumerationValuesProxy Create(EnumerationValues item, ProxyContext context)
        {
            return new EnumerationValuesProxy(item, context);
        }

        public IEnumerationValueProxy GetItem(int index)
        {
            // Index must be from 0 to Count - 1, otherwise ArgumentOutOfRangeException is thrown;
            // an empty collection rejects every index.
            if (index < 0 || index >= proxiedObject.Count) throw new System.ArgumentOutOfRangeException("index");

            return EnumerationValueProxy.Create(proxiedObject[index], context);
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
