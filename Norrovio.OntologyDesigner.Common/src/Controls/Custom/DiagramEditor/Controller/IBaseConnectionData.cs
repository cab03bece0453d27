/*
 * A diagram connection is a diagram object with a UID that joins a source slot to a destination
 * slot.
 */
namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	public interface IBaseConnectionData : IBaseObjectData
	{
		IBaseSlotData SourceSlot { get; }
		IBaseSlotData DestinationSlot { get; }
	}
}
