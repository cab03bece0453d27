namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	/// <summary>
	/// A connection between two slots, as the diagram creates it.
	/// </summary>
	public interface IConnectionData : IBaseConnectionData
	{
	}
}
