/*
 * Defines what a diagram view asks of its model. A control registers itself and later unregisters.
 * Between those calls it turns user actions into Request calls that name nodes, slots and
 * connections by UID. The Can methods let the view check a connection or a removal before it
 * requests one. Nodes, Connections and Selected expose the current model state that the view
 * reads.
 */
using System.Collections.Generic;
using System.Windows;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	public interface IDiagramEditorController
	{
		void RegisterControl(IDiagramControl control);
		void UnregisterControl(IDiagramControl control);
		void RequestMoveNode(long nodeUID, Point targetPos);
		void RequestAnchorNode(long nodeUID);
		void RequestSelectNode(long nodeUID);
		void RequestSelectConnection(long connectionUID);
		void RequestUnselect();
		void RequestRemoveNode(long nodeUID);
		void RequestDeleteConnection(long connectionUID);
		/// <summary>
		/// Each end of the connection is named by its node UID together with its slot UID, in the
		/// same order that RequestCreateConnection takes them.
		/// </summary>
		bool CanCreateConnection(long sourceNodeUID, long sourceSlotUID, long destinationNodeUID, long destinationSlotUID);
		bool CanRemoveConnection(long connectionUID);
		void RequestCreateConnection(long sourceNodeUID, long sourceSlotUID, long destinationNodeUID, long destinationSlotUID);
		void RequestOpenNode(long nodeUID);
		void RequestOpenSlot(long nodeUID, long slotUID);
		void RequestAddRelated(long nodeUID);
		string GetSlotHint(long nodeUID, long slotUID);
		/// <summary>
		/// Reports the view's point and zoom factor to the controller; the parameters match
		/// IDiagramControl.NotifySetGeometry.
		/// </summary>
		void NotifyGeometryChanged(Point diagramPoint, int zoomFactor);
		IEnumerable<IBaseNodeData> Nodes { get; }
		IEnumerable<IBaseConnectionData> Connections { get; }
		IBaseObjectData Selected { get; }
	}
}
