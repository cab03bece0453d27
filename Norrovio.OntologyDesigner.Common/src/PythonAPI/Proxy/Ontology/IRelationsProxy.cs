namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Relations of a definition, looked up by index and enumerable.
    /// </summary>
    public interface IRelationsProxy : ICollectionProxy<IRelationProxy>, System.Collections.Generic.IEnumerable<IRelationProxy>, System.Collections.IEnumerable
    {
    }
}
