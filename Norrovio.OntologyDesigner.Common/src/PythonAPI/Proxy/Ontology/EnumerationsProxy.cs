/*
 * Wraps an Enumerations collection for the Python API as an indexable, enumerable list of
 * enumeration proxies. GetItem checks the index and passes the element to EnumerationProxy.Create,
 * which chooses the native or custom proxy per enumeration; Count reads the wrapped collection and
 * both enumerators pass this collection to CollectionProxyEnumerator.
 */
using System.Collections;
using System.Collections.Generic;
using Common=Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class EnumerationsProxy : BaseProxy<Enumerations>, IEnumerationsProxy
    {
        private EnumerationsProxy(Enumerations item, ProxyContext context) : base(item, context) { }

        public IEnumerator<IEnumerationProxy> GetEnumerator()
        {
            return new CollectionProxyEnumerator<IEnumerationProxy>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new CollectionProxyEnumerator<IEnumerationProxy>(this);
        }

        public static EnumerationsProxy Create(Enumerations item, ProxyContext context)
        {
            return new EnumerationsProxy(item, context);
        }

        public IEnumerationProxy GetItem(int index)
        {
            // Index must be from 0 to Count - 1, otherwise ArgumentOutOfRangeException is thrown.
            if (index < 0 || index >= proxiedObject.Count) throw new System.ArgumentOutOfRangeException("index");

            return EnumerationProxy.Create(proxiedObject[index], context);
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
