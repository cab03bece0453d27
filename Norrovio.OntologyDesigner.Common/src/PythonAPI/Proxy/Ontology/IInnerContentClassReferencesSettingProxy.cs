/*
 * Inner-class setting whose value is a content class reference collection.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IInnerContentClassReferencesSettingProxy : ISettingProxy
    {
        IContentClassReferenceCollectionProxy Value { get; }
    }
}
