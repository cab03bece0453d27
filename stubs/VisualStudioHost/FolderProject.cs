// Stand-in for the Visual Studio host: a project, played by a subfolder of the solution folder.
using System;
using System.Collections.Generic;
using System.IO;
using Norrovio.OntologyDesigner.Common.EditorDependencies;

namespace VisualStudioHost
{
    /// <summary>
    /// A folder project, like a web site project of the IDE: everything in the folder belongs to
    /// it, except what was removed from it during this run. FullName is the folder path with a
    /// trailing separator, so the folder is its directory name.
    /// </summary>
    public class FolderProject : FolderItemBase, IProject
    {
        /// <summary>
        /// The IDE's kind of web site projects.
        /// </summary>
        public const string WebsiteKind = "{E24C65DC-7377-472b-9ABA-BC803B73C61A}";

        private readonly HashSet<string> removed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public FolderProject(string folder)
            : base(folder)
        {
        }

        protected override FolderProject OwnerProject
        {
            get { return this; }
        }

        public bool IsRemoved(string path)
        {
            return removed.Contains(System.IO.Path.GetFullPath(path));
        }

        public void Include(string path)
        {
            removed.Remove(System.IO.Path.GetFullPath(path));
        }

        public void Exclude(string path)
        {
            removed.Add(System.IO.Path.GetFullPath(path));
        }

        public bool IsWebsite
        {
            get { return true; }
        }

        public string FullName
        {
            get { return FullPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar; }
        }

        public string Name
        {
            get { return System.IO.Path.GetFileName(FullPath.TrimEnd(System.IO.Path.DirectorySeparatorChar)); }
        }

        public override string Kind
        {
            get { return WebsiteKind; }
        }
    }
}
