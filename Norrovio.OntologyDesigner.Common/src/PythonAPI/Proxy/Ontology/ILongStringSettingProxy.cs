/*
 * Setting holding a long text value, typed separately from IStringSettingProxy.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface ILongStringSettingProxy : ISettingProxy
    {
        string Value { get; }
    }
}
