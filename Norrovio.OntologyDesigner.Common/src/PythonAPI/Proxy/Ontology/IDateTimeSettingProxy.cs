/*
 * Setting whose value is a DateTime, looked up by its key.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;

    public interface IDateTimeSettingProxy : ISettingProxy
    {
        DateTime Value { get; }
    }
}
