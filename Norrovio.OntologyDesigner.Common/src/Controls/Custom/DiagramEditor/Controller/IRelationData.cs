namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	/// <summary>
	/// Node for a relation.
	/// </summary>
	public interface IRelationData : IBaseNodeData
	{
	}
}
