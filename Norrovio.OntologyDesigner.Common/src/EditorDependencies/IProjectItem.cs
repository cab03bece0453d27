/*
 * A project item that adds two separate operations, Delete and Remove, to the container contract.
 */
namespace Norrovio.OntologyDesigner.Common.EditorDependencies
{
	public interface IProjectItem : IBaseProjectItem
	{
		void Delete();
		void Remove();
	}
}
