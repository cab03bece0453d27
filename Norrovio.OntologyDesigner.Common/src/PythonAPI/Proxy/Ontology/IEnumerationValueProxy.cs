/*
 * One value of an enumeration: code name, Guid, globalization and its integer value.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;

    public interface IEnumerationValueProxy
    {
        IGlobalizationProxy Globalization { get; }
        string CodeName { get; }
        Guid Guid { get; }
        int Value { get; }
    }
}
