namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Property classes of a definition, looked up by index and enumerable.
    /// </summary>
    public interface IPropertyClassesProxy : ICollectionProxy<IPropertyClassProxy>, System.Collections.Generic.IEnumerable<IPropertyClassProxy>, System.Collections.IEnumerable
    {
    }
}
