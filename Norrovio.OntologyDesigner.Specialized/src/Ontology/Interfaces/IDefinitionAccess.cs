/*
 * Internal read-only view of a definition's name and its DefinitionTypes kind.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Interfaces
{
    internal interface IDefinitionAccess
    {
        string Name { get; }

        DefinitionTypes Type { get; }
    }
}
