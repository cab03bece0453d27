/*
 * Language entry with an LCID, a name and a description.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface ILangProxy
    {
        string Description { get; }
        int Lcid { get; }
        string Name { get; }
    }
}
