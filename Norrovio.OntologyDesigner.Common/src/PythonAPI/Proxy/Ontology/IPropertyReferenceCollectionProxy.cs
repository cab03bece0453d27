namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Referenced properties, looked up by index and enumerable.
    /// </summary>
    public interface IPropertyReferenceCollectionProxy : ICollectionProxy<IPropertyProxy>, System.Collections.Generic.IEnumerable<IPropertyProxy>, System.Collections.IEnumerable
    {
    }
}
