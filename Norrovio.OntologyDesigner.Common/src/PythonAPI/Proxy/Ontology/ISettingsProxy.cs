/*
 * Looks up a setting by key and returns the base ISettingProxy, which callers cast to a typed
 * setting to read its value.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface ISettingsProxy
    {
        ISettingProxy GetItem(string key);
    }
}
