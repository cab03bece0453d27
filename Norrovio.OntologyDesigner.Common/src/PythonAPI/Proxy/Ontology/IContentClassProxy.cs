/*
 * Read-only view of one content class: names, table, type, Guid, links to a base class and a
 * replacing class, plus globalization, settings, runtime settings, properties and interface
 * references.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;

    public interface IContentClassProxy
    {
        string ClassName { get; }
        string Namespace { get; }
        Guid Guid { get; }
        IContentClassProxy ReplaceClass { get; }
        string TableName { get; }
        string ClassType { get; }
        IContentClassProxy BaseClass { get; }
        IGlobalizationProxy Globalization { get; }
        ISettingsProxy Settings { get; }
        ISettingsProxy RuntimeSettings { get; }
        IPropertiesProxy Properties { get; }
        IContentClassReferenceCollectionProxy Interfaces { get; }
    }
}
