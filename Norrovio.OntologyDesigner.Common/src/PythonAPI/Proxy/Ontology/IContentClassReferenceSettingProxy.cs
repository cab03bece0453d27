/*
 * Setting whose value points to a single content class proxy.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public interface IContentClassReferenceSettingProxy : ISettingProxy
    {
        IContentClassProxy Value { get; }
    }
}
