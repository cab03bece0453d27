/*
 * Named key paired with its set of globalized short strings.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IGlobalizedKeyValueProxy
    {
        string Name { get; }
        IGlobalizedShortStringsProxy Values { get; }
    }
}
