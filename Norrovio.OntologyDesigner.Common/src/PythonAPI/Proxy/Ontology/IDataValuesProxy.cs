namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Data values of a property, looked up by index and enumerable.
    /// </summary>
    public interface IDataValuesProxy : ICollectionProxy<IDataValueProxy>, System.Collections.Generic.IEnumerable<IDataValueProxy>, System.Collections.IEnumerable
    {
    }
}
