namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Property groups of a definition, looked up by index and enumerable.
    /// </summary>
    public interface IPropertyGroupsProxy : ICollectionProxy<IPropertyGroupProxy>, System.Collections.Generic.IEnumerable<IPropertyGroupProxy>, System.Collections.IEnumerable
    {
    }
}
