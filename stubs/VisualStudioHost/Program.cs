// Stand-in for the Visual Studio host: the start. Opens one definition file in the Editor in a
// window, the way the IDE's editor pane does.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Common;

namespace VisualStudioHost
{
    /// <summary>
    /// Arguments: the document path, then optionally the native definition, the settings
    /// definition and any template paths; the native and settings definitions default to the
    /// files shipped in Definitions beside the program. The document's folder is its project and
    /// the folder above it the solution. Ctrl+S saves; closing asks first when there are changes.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: VisualStudioHost <document.definition> [native definition] [settings definition] [template definition ...]");
                return 1;
            }

            var shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Definitions");
            var documentPath = Path.GetFullPath(args[0]);
            var nativePath = args.Length > 1 ? args[1] : Path.Combine(shipped, "base.definition");
            var settingsDefPath = args.Length > 2 ? args[2] : Path.Combine(shipped, "SettingDescriptions.xml");
            var templatePaths = args.Skip(3).ToList();

            var projectFolder = Path.GetDirectoryName(documentPath);
            var solution = new FolderSolution(Path.GetDirectoryName(projectFolder));
            var project = solution.GetItem(Path.GetFileName(projectFolder), null);
            var ide = new IdeAccess(solution, new ConsoleOutputPane());

            var application = new Application();
            var editor = new Editor(ide);
            Document document = null;
            try
            {
                document = new Document(documentPath, templatePaths, nativePath, settingsDefPath, project);
                editor.SetDocument(document);
            }
            catch (Exception ex)
            {
                editor.SetErrorMessage(ex.Message);
            }

            var title = "Ontology Designer - " + Path.GetFileName(documentPath);
            var window = new Window { Title = title, Content = editor, Width = 1200, Height = 800 };

            // The editor's text boxes write their value on losing focus; the one holding focus
            // writes it now, so that saving and the question on closing see the typed value.
            Action commitFocusedEdit = () =>
            {
                var box = Keyboard.FocusedElement as TextBox;
                var binding = box == null ? null : BindingOperations.GetBindingExpression(box, TextBox.TextProperty);
                if (binding != null)
                {
                    binding.UpdateSource();
                }
            };

            window.PreviewKeyDown += (sender, e) =>
            {
                if (document != null && e.Key == Key.S && Keyboard.Modifiers == ModifierKeys.Control)
                {
                    commitFocusedEdit();
                    document.Save();
                    e.Handled = true;
                }
            };

            window.Closing += (sender, e) =>
            {
                commitFocusedEdit();
                if (document == null || !editor.Changed)
                {
                    return;
                }

                var answer = MessageBox.Show(window, "Save changes to " + Path.GetFileName(documentPath) + "?", title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (answer == MessageBoxResult.Yes)
                {
                    document.Save();
                }
                else if (answer == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
            };

            window.Closed += (sender, e) =>
            {
                if (document != null)
                {
                    editor.SetDocument(null);
                    document.Dispose();
                }
            };

            // As the IDE does, an exception that escapes a command or a handler of the editor is
            // reported and the editor stays open.
            application.DispatcherUnhandledException += (sender, e) =>
            {
                MessageBox.Show(window, e.Exception.Message, title, MessageBoxButton.OK, MessageBoxImage.Error);
                e.Handled = true;
            };

            return application.Run(window);
        }
    }
}
