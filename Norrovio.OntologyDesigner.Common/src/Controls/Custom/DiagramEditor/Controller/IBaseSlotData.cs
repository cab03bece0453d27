/*
 * Describes a connection point on a node: its name, whether it is available, the connections
 * attached to it, its parent node, its own UID and a read-only flag. It does not inherit
 * IBaseObjectData, so it declares UID itself.
 */
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	public interface IBaseSlotData
	{
		string Name { get; }
		bool SlotAvailable { get; }
		IReadOnlyList<IBaseConnectionData> Connections { get; }
		IBaseNodeData Parent { get; }
		long UID { get; }
		bool ReadOnly { get; }
	}
}
