/*
 * Callbacks a diagram view receives from its model. They cover nodes and connections being added,
 * being about to be removed, changing or moving. They also cover geometry being set, a full
 * rebuild, and a change of selection.
 */
using System.Windows;
using Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor
{
	public interface IDiagramControl
	{
		void NotifyAddNode(IBaseNodeData node);
		void NotifyAddConnection(IBaseConnectionData connection);
		void NotifyRemovingNode(IBaseNodeData node);
		void NotifyRemovingConnection(IBaseConnectionData connection);
		void NotifyNodeChanged(IBaseNodeData node);
		void NotifyNodeMoved(IBaseNodeData data);
		void NotifySetGeometry(Point diagramPoint, int zoomFactor);
		void NotifyRebuild();
		void NotifySelectionChanged();
	}
}
