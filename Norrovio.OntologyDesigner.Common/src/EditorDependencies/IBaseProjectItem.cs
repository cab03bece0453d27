/*
 * Common contract for a project or a project item. Children are reached by index or by file name.
 * New children can be added from a folder, a directory or a file, or ensured to exist. Count,
 * FileCount and Kind describe the item itself.
 */
namespace Norrovio.OntologyDesigner.Common.EditorDependencies
{
	public interface IBaseProjectItem
	{
		string Path(int index);
		string FileName(int index);
		IProjectItem GetItem(int index);
		IProjectItem GetItem(string filename);
		IProjectItem AddFolder(string filename);
		IProjectItem AddFromDirectory(string filename);
		IProjectItem AddFromFile(string filename);
		IProjectItem EnsureFolder(string filename);
		IProjectItem EnsureFile(string filename);
		bool Exists(string filename);
		int Count { get; }
		string Kind { get; }
		int FileCount { get; }
	}
}
