// Stand-in for the Visual Studio host: the solution, played by a folder whose subfolders are its
// projects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norrovio.OntologyDesigner.Common.EditorDependencies;

namespace VisualStudioHost
{
    /// <summary>
    /// Projects are listed in name order and keep their state for the whole run.
    /// </summary>
    public class FolderSolution : ISolution
    {
        private readonly string folder;
        private readonly Dictionary<string, FolderProject> projects = new Dictionary<string, FolderProject>(StringComparer.OrdinalIgnoreCase);

        public FolderSolution(string folder)
        {
            this.folder = Path.GetFullPath(folder);
        }

        public IEnumerable<IProject> GetAll()
        {
            return Directory.GetDirectories(folder)
                .OrderBy(path => path, StringComparer.OrdinalIgnoreCase)
                .Select(path =>
                {
                    FolderProject project;
                    if (!projects.TryGetValue(path, out project))
                    {
                        project = new FolderProject(path);
                        projects.Add(path, project);
                    }

                    return project;
                })
                .ToList();
        }

        public IProject GetItem(int index)
        {
            return GetAll().ElementAt(index);
        }

        public IProject GetItem(string name, IProject fallback)
        {
            return GetAll().FirstOrDefault(project => string.Equals(project.Name, name, StringComparison.OrdinalIgnoreCase)) ?? fallback;
        }

        public int Count
        {
            get { return GetAll().Count(); }
        }
    }
}
