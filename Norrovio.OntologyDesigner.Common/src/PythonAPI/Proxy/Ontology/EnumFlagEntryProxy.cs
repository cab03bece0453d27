/*
 * Wraps one enum flag entry for the Python API, exposing its Guid and its suffix, with a null
 * suffix returned as an empty string.
 */
using System;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class EnumFlagEntryProxy : BaseProxy<EnumFlagEntry>, IEnumFlagEntryProxy
    {
        /// <summary>
        /// Private, so instances come only from Create.
        /// </summary>
        private EnumFlagEntryProxy(EnumFlagEntry entry, ProxyContext context) : base(entry, context) { }

        public static IEnumFlagEntryProxy Create(EnumFlagEntry enumFlagEntry, ProxyContext context)
        {
            return new EnumFlagEntryProxy(enumFlagEntry, context);
        }

        public string Suffix
        { get { return this.proxiedObject.Suffix.Value ?? ""; } }

        public Guid Guid
        { get { return this.proxiedObject.Guid.Value; } }
    }
}
