/*
 * Inner-class setting whose value is a single content class proxy.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IInnerContentClassReferenceSettingProxy : ISettingProxy
    {
        IContentClassProxy Value { get; }
    }
}
