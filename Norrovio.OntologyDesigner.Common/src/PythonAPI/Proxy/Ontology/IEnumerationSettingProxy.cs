/*
 * Setting that holds its enumeration value as a plain string.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IEnumerationSettingProxy : ISettingProxy
    {
        string Value { get; }
    }
}
