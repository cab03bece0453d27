using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    /// <summary>
    /// Base class for data value proxies
    /// </summary>
    /// <typeparam name="T">Type of the proxied value</typeparam>
    public class BaseDataValueProxy<T>: BaseProxy<T> where T: BaseDataValue {
        /// <summary>
        /// Key, Name and Guid are shared by every data value kind; string members map null to an
        /// empty string.
        /// </summary>
        protected BaseDataValueProxy( T item, ProxyContext context ) : base (item, context) { }

        /// <summary>
        /// Key value
        /// </summary>
        public string Key {
            get {
                return proxiedObject.Key.Value ?? "";
            }
        }

        /// <summary>
        /// Name value
        /// </summary>
        public string Name {
            get {
                return proxiedObject.Name.Value ?? "";
            }
        }

        /// <summary>
        /// Guid value
        /// </summary>
        public Guid Guid {
            get {
                return proxiedObject.Guid.Value;
            }
        }
    }

    /// <summary>
    /// Boolean data value proxy
    /// </summary>
    public class BooleanDataValueProxy: BaseDataValueProxy<BooleanDataValue>, IBooleanDataValueProxy {
        private BooleanDataValueProxy( BooleanDataValue setting, ProxyContext context ): base(setting, context) { }

        /// <summary>
        /// Boolean data value proxy factory
        /// </summary>
        /// <param name="setting">Boolean data value</param>
        /// <param name="context">Context</param>
        /// <returns>Boolean data value proxy</returns>
        public static IBooleanDataValueProxy Create( BooleanDataValue setting, ProxyContext context ) {
            return new BooleanDataValueProxy(setting, context);
        }
        
        /// <summary>
        /// Value
        /// </summary>
        public bool Value {
            get {
                // Value is the default value declared in the definition, not a runtime value.
                return proxiedObject.DefaultValue.Value;
            }
        }

        /// <summary>
        /// The data value type
        /// </summary>
        public string DataValueType {
            // These type strings are what scripts use to tell value kinds apart, so renaming them
            // breaks existing scripts.
            get {
                return "BooleanType";
            }
        }
    }

    /// <summary>
    /// DateTime data value proxy
    /// </summary>
    public class DateTimeDataValueProxy: BaseDataValueProxy<DateTimeDataValue>, IDateTimeDataValueProxy {
        private DateTimeDataValueProxy (DateTimeDataValue setting, ProxyContext context): base(setting, context) { }

        /// <summary>
        /// DateTime data value proxy factory
        /// </summary>
        /// <param name="setting">DateTime data value</param>
        /// <param name="context">Context</param>
        /// <returns>DateTime data value proxy</returns>
        public static IDateTimeDataValueProxy Create( DateTimeDataValue setting, ProxyContext context ) {
            return new DateTimeDataValueProxy(setting, context);
        }
        
        /// <summary>
        /// Value
        /// </summary>
        public TimeSpan Value {
            // The default is exposed as a TimeSpan, not a DateTime, despite the type name.
            get {
                return proxiedObject.DefaultValue.Value;
            }
        }

        /// <summary>
        /// The data value type
        /// </summary>
        public string DataValueType {
            get {
                return "DateTimeType";
            }
        }
    }

    /// <summary>
    /// Float data value proxy
    /// </summary>
    public class FloatDataValueProxy: BaseDataValueProxy<FloatDataValue>, IFloatDataValueProxy {
        private FloatDataValueProxy( FloatDataValue setting, ProxyContext context ): base(setting, context) { }

        /// <summary>
        /// Float data value proxy factory
        /// </summary>
        /// <param name="setting">Float data value</param>
        /// <param name="context">Context</param>
        /// <returns>Float data value proxy</returns>
        public static IFloatDataValueProxy Create( FloatDataValue setting, ProxyContext context ) {
            return new FloatDataValueProxy(setting, context);
        }

        /// <summary>
        /// Value
        /// </summary>
        public float Value {
            get {
                return proxiedObject.DefaultValue.Value;
            }
        }

        /// <summary>
        /// The data value type
        /// </summary>
        public string DataValueType {
            get {
                return "FloatType";
            }
        }
    }

    /// <summary>
    /// Int data value proxy
    /// </summary>
    public class IntDataValueProxy: BaseDataValueProxy<IntDataValue>, IIntDataValueProxy {
        private IntDataValueProxy( IntDataValue setting, ProxyContext context ): base(setting, context) { }

        /// <summary>
        /// Int data value proxy factory
        /// </summary>
        /// <param name="setting">Int data value</param>
        /// <param name="context">Context</param>
        /// <returns>Int data value proxy</returns>
        public static IIntDataValueProxy Create( IntDataValue setting, ProxyContext context ) {
            return new IntDataValueProxy(setting, context);
        }
        
        /// <summary>
        /// Value
        /// </summary>
        public int Value {
            get {
                return proxiedObject.DefaultValue.Value;
            }
        }

        /// <summary>
        /// The data value type
        /// </summary>
        public string DataValueType {
            get {
                return "IntegerType";
            }
        }
    }

    /// <summary>
    /// LongString data value proxy
    /// </summary>
    public class LongStringDataValueProxy: BaseDataValueProxy<LongStringDataValue>, ILongStringDataValueProxy {
        private LongStringDataValueProxy( LongStringDataValue setting, ProxyContext context ): base(setting, context) { }

        /// <summary>
        /// LongString data value proxy factory
        /// </summary>
        /// <param name="setting">LongString data value</param>
        /// <param name="context">Context</param>
        /// <returns>LongString data value proxy</returns>
        public static ILongStringDataValueProxy Create( LongStringDataValue setting, ProxyContext context ) {
            return new LongStringDataValueProxy(setting, context);
        }
        
        /// <summary>
        /// Value
        /// </summary>
        public string Value {
            get {
                // Null defaults are returned as empty strings, so scripts cannot tell null from
                // empty.
                return proxiedObject.DefaultValue.Value ?? "";
            }
        }

        /// <summary>
        /// The data value type
        /// </summary>
        public string DataValueType {
            get {
                return "LongStringType";
            }
        }
    }

    /// <summary>
    /// ShortString data value proxy
    /// </summary>
    public class ShortStringDataValueProxy: BaseDataValueProxy<ShortStringDataValue>, IShortStringDataValueProxy {
        private ShortStringDataValueProxy( ShortStringDataValue setting, ProxyContext context ): base(setting, context) { }

        /// <summary>
        /// ShortString data value proxy factory
        /// </summary>
        /// <param name="setting">ShortString data value</param>
        /// <param name="context">Context</param>
        /// <returns>ShortString data value proxy</returns>
        public static IShortStringDataValueProxy Create( ShortStringDataValue setting, ProxyContext context ) {
            return new ShortStringDataValueProxy(setting, context);
        }
        
        /// <summary>
        /// Value
        /// </summary>
        public string Value {
            get {
                // Null defaults become empty strings here too, the same as the long string
                // variant.
                return proxiedObject.DefaultValue.Value ?? "";
            }
        }

        /// <summary>
        /// The data value type
        /// </summary>
        public string DataValueType {
            get {
                return "ShortStringType";
            }
        }
    }

    /// <summary>
    /// EnumFlags data value proxy
    /// </summary>
    public class EnumFlagsDataValueProxy: BaseDataValueProxy<EnumFlagsDataValue>, IEnumFlagsDataValueProxy {
        /// <summary>
        /// This variant has no Value; its content is exposed only through EnumFlagEntries.
        /// </summary>
        private EnumFlagsDataValueProxy( EnumFlagsDataValue setting, ProxyContext context ): base(setting, context) { }

        /// <summary>
        /// EnumFlags data value proxy factory
        /// </summary>
        /// <param name="setting">EnumFlags data value</param>
        /// <param name="context">Context</param>
        /// <returns>EnumFlags data value proxy</returns>
        public static IEnumFlagsDataValueProxy Create( EnumFlagsDataValue setting, ProxyContext context ) {
            return new EnumFlagsDataValueProxy(setting, context);
        }
        
        /// <summary>
        /// The value type
        /// </summary>
        public string DataValueType {
            get {
                return "EnumFlagsType";
            }
        }

        /// <summary>
        /// The enum flag entries
        /// </summary>
        public IEnumFlagEntriesProxy EnumFlagEntries {
            get {
                // Built on every access, so repeated reads return distinct but equal proxies.
                return EnumFlagEntriesProxy.Create(proxiedObject.EnumFlagEntries, context);
            }
        }
    }
}
