/*
 * Setting whose value is a web-controls Unit, a length with a measurement type.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System.Web.UI.WebControls;

    public interface IDimensionSettingProxy : ISettingProxy
    {
        Unit Value { get; }
    }
}
