namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Cultures of a definition, looked up by index and enumerable.
    /// </summary>
    public interface ICulturesProxy : ICollectionProxy<ICultureProxy>, System.Collections.Generic.IEnumerable<ICultureProxy>, System.Collections.IEnumerable
    {
    }
}
