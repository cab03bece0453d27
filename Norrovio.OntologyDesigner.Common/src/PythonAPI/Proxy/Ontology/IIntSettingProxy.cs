/*
 * Setting whose value is a 32-bit integer, looked up by its key.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IIntSettingProxy : ISettingProxy
    {
        int Value { get; }
    }
}
