/*
 * Setting whose value refers to a whole enumeration proxy object.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IEnumerationReferenceSettingProxy : ISettingProxy
    {
        IEnumerationProxy Value { get; }
    }
}
