// Stand-in for the Visual Studio host: the output pane, played by the console.
using System;
using Norrovio.OntologyDesigner.Common.EditorDependencies;

namespace VisualStudioHost
{
    public class ConsoleOutputPane : IOutputPane
    {
        public void Clear()
        {
            if (!Console.IsOutputRedirected)
            {
                Console.Clear();
            }
        }

        public void OutputString(string message)
        {
            Console.Write(message);
        }

        /// <summary>
        /// The console is always in view.
        /// </summary>
        public void Activate()
        {
        }
    }
}
