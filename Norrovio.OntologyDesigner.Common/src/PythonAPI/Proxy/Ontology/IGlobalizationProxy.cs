/*
 * Globalization wrapper whose only visible member is an integer Count.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IGlobalizationProxy
    {
        int Count { get; }
    }
}
