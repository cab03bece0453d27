/*
 * Definition-wide options, exposing the OData option group.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IOptionsProxy
    {
        IODataProxy OData { get; }
    }
}
