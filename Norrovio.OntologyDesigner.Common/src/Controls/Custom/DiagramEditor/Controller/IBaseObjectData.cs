/*
 * Gives each diagram object a long UID, the kind of key the controller's requests use to name
 * nodes and connections.
 */
namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	public interface IBaseObjectData
	{
		long UID { get; }
	}
}
