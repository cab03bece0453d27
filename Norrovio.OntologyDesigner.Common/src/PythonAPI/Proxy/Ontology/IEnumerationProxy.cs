/*
 * Read-only enumeration: code name, namespace, Guid, globalization, and its collection of values.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;

    public interface IEnumerationProxy
    {
        IGlobalizationProxy Globalization { get; }
        string CodeName { get; }
        Guid Guid { get; }
        string Namespace { get; }
        IEnumerationValuesProxy Values { get; }
    }
}
