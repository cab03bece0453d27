/*
 * Base of the typed setting proxies, holding only the string key.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface ISettingProxy
    {
        string Key { get; }
    }
}
