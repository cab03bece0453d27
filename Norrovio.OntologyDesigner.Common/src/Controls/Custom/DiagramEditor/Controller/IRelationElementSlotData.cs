namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	/// <summary>
	/// Slot for one end of a relation, carrying its slot type.
	/// </summary>
	public interface IRelationElementSlotData : IBaseSlotData
	{
		RelationElementSlotType Type { get; }
	}
}
