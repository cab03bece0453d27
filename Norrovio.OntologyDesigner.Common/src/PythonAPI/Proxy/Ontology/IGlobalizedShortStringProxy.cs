/*
 * Short text for one language, identified by that language's LCID.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IGlobalizedShortStringProxy
    {
        int Lcid { get; }
        string Name { get; }
    }
}
