/*
 * Setting whose value is a collection of content class references.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IContentClassReferencesSettingProxy : ISettingProxy
    {
        IContentClassReferenceCollectionProxy Value { get; }
    }
}
