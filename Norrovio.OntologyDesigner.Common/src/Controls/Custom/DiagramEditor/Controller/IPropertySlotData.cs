/*
 * A node slot that also exposes a PropertyBaseClassTypes value as BaseClass.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	public interface IPropertySlotData : IBaseSlotData
	{
		PropertyBaseClassTypes BaseClass { get; }
	}
}
