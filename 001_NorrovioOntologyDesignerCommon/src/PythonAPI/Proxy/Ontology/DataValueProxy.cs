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
}
