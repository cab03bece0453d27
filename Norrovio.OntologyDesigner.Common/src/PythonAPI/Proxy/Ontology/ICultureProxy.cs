/*
 * Read-only culture entry pairing a numeric LCID with a name.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface ICultureProxy
    {
        int Lcid { get; }
        string Name { get; }
    }
}
