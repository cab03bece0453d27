/*
 * Gives access to the host IDE's current solution and its output pane.
 */
namespace Norrovio.OntologyDesigner.Common.EditorDependencies
{
	public interface IIdeAccess
	{
		ISolution Solution { get; }
		IOutputPane OutputPane { get; }
	}
}
