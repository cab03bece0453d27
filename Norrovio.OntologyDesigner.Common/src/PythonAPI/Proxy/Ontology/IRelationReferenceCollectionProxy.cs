namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Referenced relations, looked up by index and enumerable.
    /// </summary>
    public interface IRelationReferenceCollectionProxy : ICollectionProxy<IRelationProxy>, System.Collections.Generic.IEnumerable<IRelationProxy>, System.Collections.IEnumerable
    {
    }
}
