/*
 * Root of the ontology model: gives access to cultures, content classes, enumerations, property
 * classes, relations, property groups and options, along with identity fields, a Save to file, and
 * the output paths for generated code.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;
    using System.Collections.Generic;

    public interface IDefinitionProxy
    {
        ICulturesProxy Cultures { get; }
        IContentClassesProxy ContentClasses { get; }
        /// <summary>
        /// Returns content classes in an inheritance-based order instead of the collection's own
        /// order.
        /// </summary>
        IEnumerable<IContentClassProxy> GetClassesOrderedByInheritance();
        IEnumerationsProxy Enumerations { get; }
        IPropertyClassesProxy PropertyClasses { get; }
        IRelationsProxy Relations { get; }
        IPropertyGroupsProxy PropertyGroups { get; }
        IOptionsProxy Options { get; }

        void Save(string filename);

        int Build { get; }
        Guid Guid { get; }
        string Name { get; }
        string Type { get; }
        string ControllerGenerationPath { get; }
        string CoreModelGenerationPath { get; }
        string APIModelGenerationPath { get; }
        bool GenerateTypescript { get; }
        string TypeScriptGenerationPath { get; }
    }
}
