/*
 * Setting whose value points to a single property proxy.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IPropertyReferenceSettingProxy : ISettingProxy
    {
        IPropertyProxy Value { get; }
    }
}
