namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Values of an enumeration, looked up by index and enumerable.
    /// </summary>
    public interface IEnumerationValuesProxy : ICollectionProxy<IEnumerationValueProxy>, System.Collections.Generic.IEnumerable<IEnumerationValueProxy>, System.Collections.IEnumerable
    {
    }
}
