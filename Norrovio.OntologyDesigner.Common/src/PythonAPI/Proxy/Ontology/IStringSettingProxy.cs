/*
 * Setting whose value is a plain string, looked up by key.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IStringSettingProxy : ISettingProxy
    {
        string Value { get; }
    }
}
