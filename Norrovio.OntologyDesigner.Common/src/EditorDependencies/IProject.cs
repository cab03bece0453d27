/*
 * A project is a project-item container that also has a name, a full name and a website flag.
 */
namespace Norrovio.OntologyDesigner.Common.EditorDependencies
{
	public interface IProject : IBaseProjectItem
	{
		bool IsWebsite { get; }
		string FullName { get; }
		string Name { get; }
	}
}
