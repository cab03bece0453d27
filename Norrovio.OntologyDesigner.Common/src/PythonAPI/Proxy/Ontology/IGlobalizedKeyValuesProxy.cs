namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Localized key values, looked up by index and enumerable.
    /// </summary>
    public interface IGlobalizedKeyValuesProxy : ICollectionProxy<IGlobalizedKeyValueProxy>, System.Collections.Generic.IEnumerable<IGlobalizedKeyValueProxy>, System.Collections.IEnumerable
    {
    }
}
