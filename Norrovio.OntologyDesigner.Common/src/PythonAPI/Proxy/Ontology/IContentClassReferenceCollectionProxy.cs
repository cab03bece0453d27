namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Referenced classes, looked up by index and enumerable.
    /// </summary>
    public interface IContentClassReferenceCollectionProxy : ICollectionProxy<IContentClassProxy>, System.Collections.Generic.IEnumerable<IContentClassProxy>, System.Collections.IEnumerable
    {
    }
}
