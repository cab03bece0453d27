namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Enumerations of a definition, looked up by index and enumerable.
    /// </summary>
    public interface IEnumerationsProxy : ICollectionProxy<IEnumerationProxy>, System.Collections.Generic.IEnumerable<IEnumerationProxy>, System.Collections.IEnumerable
    {
    }
}
