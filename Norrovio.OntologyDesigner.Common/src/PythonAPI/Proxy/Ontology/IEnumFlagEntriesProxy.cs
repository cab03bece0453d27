namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    /// <summary>
    /// Entries of an enum flags data value, looked up by index and enumerable.
    /// </summary>
    public interface IEnumFlagEntriesProxy : ICollectionProxy<IEnumFlagEntryProxy>, System.Collections.Generic.IEnumerable<IEnumFlagEntryProxy>, System.Collections.IEnumerable
    {
    }
}
