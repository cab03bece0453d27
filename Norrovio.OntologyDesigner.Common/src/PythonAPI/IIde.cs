/*
 * Host operations available to the Python API: writing output, showing a message box, asking a
 * question answered as a bool, showing and hiding a progress window, and reaching the solution and
 * its generation projects.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI
{
    using global::Norrovio.OntologyDesigner.Common.EditorDependencies;

    public interface IIde
    {
        void Output(string message);
        void ShowMessageBox(string message);
        bool Ask(string message);
        void ShowProgressWindow();
        /// <summary>
        /// Each progress update passes a task label together with an integer progress value.
        /// </summary>
        void SetProgress(string task, int progress);
        void HideProgressWindow();
        ISolution Solution { get; }
        IProject CoreServerProject { get; }
        IProject ControllerGenerationProject { get; }
        IProject CoreModelGenerationProject { get; }
        IProject APIModelGenerationProject { get; }
        IProject TypeScriptGenerationProject { get; }
    }
}
