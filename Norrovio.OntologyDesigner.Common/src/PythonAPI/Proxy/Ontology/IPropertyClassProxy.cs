/*
 * Property class: name, namespace, Guid, globalization, a base class named by string rather than
 * by proxy, an IsSpecial flag, and three templates.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;

    public interface IPropertyClassProxy
    {
        string BaseClass { get; }
        IGlobalizationProxy Globalization { get; }
        Guid Guid { get; }
        string Name { get; }
        string Namespace { get; }
        bool IsSpecial { get; }
        string Template { get; }
        string InterfaceTemplate { get; }
        string ODataTemplate { get; }
    }
}
