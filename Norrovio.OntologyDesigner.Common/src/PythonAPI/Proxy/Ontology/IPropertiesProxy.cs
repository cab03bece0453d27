/*
 * Properties of a content class, reachable by position, by enumeration, or by a name or Guid
 * lookup.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;

    public interface IPropertiesProxy : ICollectionProxy<IPropertyProxy>, System.Collections.Generic.IEnumerable<IPropertyProxy>, System.Collections.IEnumerable
    {
        IPropertyProxy GetItem(string name);
        IPropertyProxy GetItem(Guid guid);
    }
}
