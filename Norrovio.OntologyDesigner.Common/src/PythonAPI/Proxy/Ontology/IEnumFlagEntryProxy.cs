/*
 * Flag entry of an enumeration, exposing a Suffix string and a Guid.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;

    public interface IEnumFlagEntryProxy
    {
        string Suffix { get; }
        Guid Guid { get; }
    }
}
