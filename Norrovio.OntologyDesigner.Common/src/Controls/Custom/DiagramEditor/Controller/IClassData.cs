/*
 * Node data for a class, adding a content-class type to the base node contract; visible only
 * inside this assembly.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	internal interface IClassData : IBaseNodeData
	{
		ContentClassTypes Type { get; }
	}
}
