/*
 * An output pane that can be cleared, written to one string at a time, and activated.
 */
namespace Norrovio.OntologyDesigner.Common.EditorDependencies
{
	public interface IOutputPane
	{
		void Clear();
		void OutputString(string message);
		void Activate();
	}
}
