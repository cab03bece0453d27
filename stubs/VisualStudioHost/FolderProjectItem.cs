// Stand-in for the Visual Studio host: a project item, played by a file or a folder inside a
// project folder.
using System.IO;
using Norrovio.OntologyDesigner.Common.EditorDependencies;

namespace VisualStudioHost
{
    /// <summary>
    /// Delete removes the file or folder from disk; Remove only takes it out of the project.
    /// </summary>
    public class FolderProjectItem : FolderItemBase, IProjectItem
    {
        /// <summary>
        /// The IDE's kinds of physical files and folders.
        /// </summary>
        public const string FileKind = "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}";
        public const string FolderKind = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";

        private readonly FolderProject project;

        public FolderProjectItem(FolderProject project, string fullPath)
            : base(fullPath)
        {
            this.project = project;
        }

        protected override FolderProject OwnerProject
        {
            get { return project; }
        }

        public void Delete()
        {
            if (Directory.Exists(FullPath))
            {
                Directory.Delete(FullPath, true);
            }
            else
            {
                File.Delete(FullPath);
            }
        }

        public void Remove()
        {
            project.Exclude(FullPath);
        }

        public override string Kind
        {
            get { return Directory.Exists(FullPath) ? FolderKind : FileKind; }
        }
    }
}
