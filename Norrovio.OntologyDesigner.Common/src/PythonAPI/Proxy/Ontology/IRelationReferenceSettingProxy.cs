/*
 * Setting whose value points to a single relation proxy.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IRelationReferenceSettingProxy : ISettingProxy
    {
        IRelationProxy Value { get; }
    }
}
