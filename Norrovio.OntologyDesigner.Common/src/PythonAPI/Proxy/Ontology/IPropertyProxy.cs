/*
 * One property: code name, Guid, globalization, its property class, data values, a load-by-default
 * flag, and Settings plus RuntimeSettings lookups.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;

    public interface IPropertyProxy
    {
        string CodeName { get; }
        IDataValuesProxy DataValues { get; }
        IGlobalizationProxy Globalization { get; }
        Guid Guid { get; }
        bool LoadByDefault { get; }
        IPropertyClassProxy PropertyClass { get; }
        ISettingsProxy Settings { get; }
        ISettingsProxy RuntimeSettings { get; }
    }
}
