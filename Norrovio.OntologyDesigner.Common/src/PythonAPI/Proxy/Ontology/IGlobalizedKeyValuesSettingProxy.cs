/*
 * Setting that holds its globalized key-value entries as its value.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IGlobalizedKeyValuesSettingProxy : ISettingProxy
    {
        IGlobalizedKeyValuesProxy Value { get; }
    }
}
