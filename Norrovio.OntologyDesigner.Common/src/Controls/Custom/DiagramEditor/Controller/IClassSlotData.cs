namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	/// <summary>
	/// Slot that stands for the class node itself.
	/// </summary>
	public interface IClassSlotData : IBaseSlotData
	{
	}
}
