/*
 * Describes a diagram node: a position that can be set, a name, its slots as an ordered read-only
 * list, and a read-only flag. Its identity comes from the UID it inherits.
 */
using System.Collections.Generic;
using System.Windows;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	public interface IBaseNodeData : IBaseObjectData
	{
		Point Position { get; set; }
		string Name { get; }
		IReadOnlyList<IBaseSlotData> Slots { get; }
		bool ReadOnly { get; }
	}
}
