/*
 * Setting whose value is a collection of relation references.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IRelationReferencesSettingProxy : ISettingProxy
    {
        IRelationReferenceCollectionProxy Value { get; }
    }
}
