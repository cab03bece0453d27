/*
 * Wraps globalized key/value items and their per-locale short strings so an editor can bind to
 * them and receive change notifications. Each collection proxy builds one item proxy per model
 * element through the factory lambda it hands to its base. A key/value proxy also owns a nested
 * strings collection proxy over that item's Strings collection. Setters write straight through to
 * the model field's Value and then raise a notification named after the proxy property.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class GlobalizedKeyValueProxy : BaseItemProxy<GlobalizedKeyValue>
    {
        /// <summary>
        /// Created once in each constructor and never replaced, so Strings always hands out the
        /// same proxy over the item's Strings collection.
        /// </summary>
        private readonly GlobalizedShortStringsProxy stringsProxy;

        public GlobalizedKeyValueProxy(GlobalizedKeyValue value) : base(value)
        {
            stringsProxy = new GlobalizedShortStringsProxy(value.Strings);
        }
        
        /// <summary>
        /// Relies on the base constructor having stored the fresh item in proxiedObject before the
        /// body reads its Strings collection.
        /// </summary>
        public GlobalizedKeyValueProxy() : base(new GlobalizedKeyValue(false))
        {
            stringsProxy = new GlobalizedShortStringsProxy(proxiedObject.Strings);
        }

        public string Name
        {
            get { return proxiedObject.Name.Value; }
            set
            {
                proxiedObject.Name.Value = value;
                OnPropertyChanged("Name");
            }
        }

        public GlobalizedShortStringsProxy Strings
        {
            get { return stringsProxy; }
        }
    }

    public class GlobalizedKeyValuesProxy : 
        BaseTypedItemCollectionProxy<GlobalizedKeyValue, GlobalizedKeyValueProxy>
    {
        public GlobalizedKeyValuesProxy(BaseTypedItemCollection<GlobalizedKeyValue> collection) 
            : base(collection, 
                   keyValue => new GlobalizedKeyValueProxy(keyValue))
        {
        }
    }

    public class GlobalizedShortStringProxy : BaseItemProxy<GlobalizedShortString>
    {
        public GlobalizedShortStringProxy(GlobalizedShortString str) : base(str)
        {
        }

        public GlobalizedShortStringProxy() : base(new GlobalizedShortString(false))
        {
        }

        public string Name
        {
            get { return proxiedObject.Name.Value; }
            set 
            {
                proxiedObject.Name.Value = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Reads and writes the model's LCID field directly; the notification name matches this
        /// property so bindings refresh.
        /// </summary>
        public int LCID
        {
            get { return proxiedObject.LCID.Value; }
            set 
            {
                proxiedObject.LCID.Value = value;
                OnPropertyChanged("LCID");
            }
        }
    }

    public class GlobalizedShortStringsProxy : 
        BaseTypedItemCollectionProxy<GlobalizedShortString, GlobalizedShortStringProxy>
    {
        public GlobalizedShortStringsProxy(BaseTypedItemCollection<GlobalizedShortString> collection)
            : base(collection, 
                   str => new GlobalizedShortStringProxy(str))
        {
        }
    }
}
