/*
 * Property group with name, type, Guid, globalization, and separate Settings and RuntimeSettings
 * collections.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;

    public interface IPropertyGroupProxy
    {
        IGlobalizationProxy Globalization { get; }
        Guid Guid { get; }
        string Name { get; }
        ISettingsProxy Settings { get; }
        ISettingsProxy RuntimeSettings { get; }
        string Type { get; }
    }
}
