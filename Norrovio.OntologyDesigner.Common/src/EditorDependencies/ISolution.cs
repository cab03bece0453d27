/*
 * Gives the projects of a solution by index, by name with a fallback project, or all at once.
 */
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Common.EditorDependencies
{
	public interface ISolution
	{
		IProject GetItem(int index);
		IProject GetItem(string name, IProject fallback);
		int Count { get; }
		IEnumerable<IProject> GetAll();
	}
}
