namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Localized short strings, looked up by index and enumerable.
    /// </summary>
    public interface IGlobalizedShortStringsProxy : ICollectionProxy<IGlobalizedShortStringProxy>, System.Collections.Generic.IEnumerable<IGlobalizedShortStringProxy>, System.Collections.IEnumerable
    {
    }
}
