// Stand-in for the Visual Studio host: what the IDE hands the editor, the solution and the output
// pane.
using Norrovio.OntologyDesigner.Common.EditorDependencies;

namespace VisualStudioHost
{
    public class IdeAccess : IIdeAccess
    {
        public IdeAccess(ISolution solution, IOutputPane outputPane)
        {
            Solution = solution;
            OutputPane = outputPane;
        }

        public ISolution Solution { get; private set; }

        public IOutputPane OutputPane { get; private set; }
    }
}
