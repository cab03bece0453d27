/*
 * OData options, reachable only through their settings collection.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IODataProxy
    {
        ISettingsProxy Settings { get; }
    }
}
