/*
 * Wraps a Globalization collection as an indexable list of language proxies: Count reads the
 * wrapped count, and GetItem checks the index before wrapping the element through
 * LangProxy.Create.
 */
using Common=Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class GlobalizationProxy : BaseProxy<Globalization>, IGlobalizationProxy
    {
        private GlobalizationProxy(Globalization globalization, ProxyContext context) : base(globalization, context) { }

        public static IGlobalizationProxy Create(Globalization globalization, ProxyContext context)
        {
            return new GlobalizationProxy(globalization, context);
        }

        public int Count
        {
            get
            {
                return proxiedObject.Count;
            }
        }

        public ILangProxy GetItem(int index)
        {
            // Index must be from 0 to Count - 1, otherwise ArgumentOutOfRangeException is thrown;
            // an empty collection rejects every index.
            if (index < 0 || index >= proxiedObject.Count) throw new System.ArgumentOutOfRangeException("index");

            return LangProxy.Create(proxiedObject[index], context);
        }
    }
}
