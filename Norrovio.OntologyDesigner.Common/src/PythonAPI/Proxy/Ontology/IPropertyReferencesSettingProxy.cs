/*
 * Setting whose value is a collection of property references.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IPropertyReferencesSettingProxy : ISettingProxy
    {
        IPropertyReferenceCollectionProxy Value { get; }
    }
}
