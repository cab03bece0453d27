/*
 * Setting whose value is a set of per-language short strings.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IGlobalizedShortStringSettingProxy : ISettingProxy
    {
        IGlobalizedShortStringsProxy Value { get; }
    }
}
