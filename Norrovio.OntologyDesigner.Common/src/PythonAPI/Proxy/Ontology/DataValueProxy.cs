using System;

using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    /// <summary>
    /// Dummy static class to generate proxies
    /// </summary>
    public static class DataValueProxy {
        /// <summary>
        /// Create IDataValueProxy from any BaseDataValue
        /// </summary>
        public static IDataValueProxy Create( BaseDataValue dataValue, ProxyContext context ) {
            // Order matters only if these types inherit from one another; a subclass must be
            // tested before its base. A null dataValue matches no branch and reaches the throw.
            if( dataValue is BooleanDataValue ) {
                return BooleanDataValueProxy.Create(dataValue as BooleanDataValue, context);
            } else if( dataValue is DateTimeDataValue ) {
                return DateTimeDataValueProxy.Create(dataValue as DateTimeDataValue, context);
            } else if( dataValue is FloatDataValue ) {
                return FloatDataValueProxy.Create(dataValue as FloatDataValue, context);
            } else if( dataValue is IntDataValue ) {
                return IntDataValueProxy.Create(dataValue as IntDataValue, context);
            } else if( dataValue is LongStringDataValue ) {
                return LongStringDataValueProxy.Create(dataValue as LongStringDataValue, context);
            } else if( dataValue is ShortStringDataValue ) {
                return ShortStringDataValueProxy.Create(dataValue as ShortStringDataValue, context);
            } else if( dataValue is EnumFlagsDataValue ) {
                return EnumFlagsDataValueProxy.Create(dataValue as EnumFlagsDataValue, context);
            } else {
                // Adding a new data value kind requires a branch here, or scripts hit this error
                // when reading it.
                throw new InvalidOperationException("Internal error: unsupported data value!");
            }
        }
    }

    /// <summary>
    /// Common base of all typed data values; DataValueType tells scripts which derived interface
    /// applies.
    /// </summary>
    public interface IDataValueProxy
    {
        string Key { get; }
        string Name { get; }
        Guid Guid { get; }
        string DataValueType { get; }
    }

    /// <summary>
    /// Data value holding a boolean.
    /// </summary>
    public interface IBooleanDataValueProxy : IDataValueProxy
    {
        bool Value { get; }
    }
    /// <summary>
    /// Value is a TimeSpan here, while the matching date-time setting exposes a DateTime, so
    /// scripts must treat the two kinds differently.
    /// </summary>
    public interface IDateTimeDataValueProxy : IDataValueProxy
    {
        TimeSpan Value { get; }
    }

    /// <summary>
    /// Proxy entry point for an Enumeration Flags data value.
    /// </summary>
    public interface IEnumFlagsDataValueProxy : IDataValueProxy
    {
        /// <summary>
        /// The enumeration flag entries belonging to this enumeration flags.
        /// </summary>
        IEnumFlagEntriesProxy EnumFlagEntries { get; }
    }
    
    /// <summary>
    /// Proxy entry point for a Float data value.
    /// </summary>
    public interface IFloatDataValueProxy : IDataValueProxy
    {
        /// <summary>
        /// The value for the Float data value.
        /// </summary>
        float Value { get; }
    }
    
    /// <summary>
    /// Proxy entry point for an Integer data value.
    /// </summary>
    public interface IIntDataValueProxy : IDataValueProxy
    {
        /// <summary>
        /// The value for the Integer data value.
        /// </summary>
        int Value { get; }
    }
    
    /// <summary>
    /// Proxy entry point for a Long String data value.
    /// </summary>
    public interface ILongStringDataValueProxy : IDataValueProxy
    {
        /// <summary>
        /// The value for the Long String data value.
        /// </summary>
        string Value { get; }
    }
    
    /// <summary>
    /// Proxy entry point for a Short String data value.
    /// </summary>
    public interface IShortStringDataValueProxy : IDataValueProxy
    {
        /// <summary>
        /// The value for the Short String data value.
        /// </summary>
        string Value { get; }
    }
}
