/*
 * Setting whose value is a bool, identified by its inherited key.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IBooleanSettingProxy : ISettingProxy
    {
        bool Value { get; }
    }
}
