/*
 * Content classes, reachable by position, by enumeration, or by a name or Guid lookup; the three
 * GetItem overloads differ only in argument type.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;

    public interface IContentClassesProxy : ICollectionProxy<IContentClassProxy>, System.Collections.Generic.IEnumerable<IContentClassProxy>, System.Collections.IEnumerable
    {
        IContentClassProxy GetItem(string name);
        IContentClassProxy GetItem(Guid guid);
    }
}
