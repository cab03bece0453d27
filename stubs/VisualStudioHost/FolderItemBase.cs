// Stand-in for the Visual Studio host: the part a project and a project item share, a node of the
// project tree over a folder on disk; its children are the files and folders in it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norrovio.OntologyDesigner.Common.EditorDependencies;

namespace VisualStudioHost
{
    /// <summary>
    /// Children are addressed by index (in name order) or by file name. The Add methods create or
    /// copy on disk what they add; the Ensure ones return what already exists and add only what is
    /// missing.
    /// </summary>
    public abstract class FolderItemBase : IBaseProjectItem
    {
        private readonly string fullPath;

        protected FolderItemBase(string fullPath)
        {
            this.fullPath = System.IO.Path.GetFullPath(fullPath);
        }

        /// <summary>
        /// The project the item belongs to; it knows which files were removed from it.
        /// </summary>
        protected abstract FolderProject OwnerProject { get; }

        public string FullPath
        {
            get { return fullPath; }
        }

        private List<string> Children
        {
            get
            {
                if (!Directory.Exists(fullPath))
                {
                    return new List<string>();
                }

                return Directory.GetFileSystemEntries(fullPath)
                    .Where(entry => !OwnerProject.IsRemoved(entry))
                    .OrderBy(entry => entry, StringComparer.OrdinalIgnoreCase)
                    .ToList();
            }
        }

        private string ChildPath(string filename)
        {
            if (!Directory.Exists(fullPath))
            {
                throw new InvalidOperationException("Cannot add to " + fullPath + ": it is not a folder!");
            }

            return System.IO.Path.Combine(fullPath, filename);
        }

        private IProjectItem Include(string path)
        {
            OwnerProject.Include(path);
            return new FolderProjectItem(OwnerProject, path);
        }

        private static void CopyDirectory(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
            {
                File.Copy(file, System.IO.Path.Combine(target, System.IO.Path.GetFileName(file)), true);
            }

            foreach (var directory in Directory.GetDirectories(source))
            {
                CopyDirectory(directory, System.IO.Path.Combine(target, System.IO.Path.GetFileName(directory)));
            }
        }

        public string Path(int index)
        {
            return Children[index];
        }

        public string FileName(int index)
        {
            return System.IO.Path.GetFileName(Children[index]);
        }

        public IProjectItem GetItem(int index)
        {
            return new FolderProjectItem(OwnerProject, Children[index]);
        }

        /// <summary>
        /// Null when no child has that name.
        /// </summary>
        public IProjectItem GetItem(string filename)
        {
            var path = Children.FirstOrDefault(child => string.Equals(System.IO.Path.GetFileName(child), filename, StringComparison.OrdinalIgnoreCase));
            return path == null ? null : new FolderProjectItem(OwnerProject, path);
        }

        /// <summary>
        /// Throws when a file or folder of that name is already there, as the IDE does.
        /// </summary>
        public IProjectItem AddFolder(string filename)
        {
            var path = ChildPath(filename);
            if (Directory.Exists(path) || File.Exists(path))
            {
                throw new InvalidOperationException("A file or folder named " + filename + " already exists!");
            }

            Directory.CreateDirectory(path);
            return Include(path);
        }

        /// <summary>
        /// Copies the directory with its content into this folder, unless it is already here.
        /// </summary>
        public IProjectItem AddFromDirectory(string filename)
        {
            var source = System.IO.Path.GetFullPath(filename);
            var path = ChildPath(System.IO.Path.GetFileName(source.TrimEnd(System.IO.Path.DirectorySeparatorChar)));
            if (!string.Equals(source.TrimEnd(System.IO.Path.DirectorySeparatorChar), path, StringComparison.OrdinalIgnoreCase))
            {
                CopyDirectory(source, path);
            }

            return Include(path);
        }

        /// <summary>
        /// Copies the file into this folder, unless it is already here.
        /// </summary>
        public IProjectItem AddFromFile(string filename)
        {
            var source = System.IO.Path.GetFullPath(filename);
            var path = ChildPath(System.IO.Path.GetFileName(source));
            if (!string.Equals(source, path, StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(source, path, true);
            }

            return Include(path);
        }

        public IProjectItem EnsureFolder(string filename)
        {
            var path = ChildPath(filename);
            Directory.CreateDirectory(path);
            return Include(path);
        }

        /// <summary>
        /// A missing file is created empty; an existing one keeps its content.
        /// </summary>
        public IProjectItem EnsureFile(string filename)
        {
            var path = ChildPath(filename);
            if (!File.Exists(path))
            {
                File.WriteAllText(path, string.Empty);
            }

            return Include(path);
        }

        public bool Exists(string filename)
        {
            return GetItem(filename) != null;
        }

        public int Count
        {
            get { return Children.Count; }
        }

        public abstract string Kind { get; }

        /// <summary>
        /// The number of children that are files.
        /// </summary>
        public int FileCount
        {
            get { return Children.Count(File.Exists); }
        }
    }
}
