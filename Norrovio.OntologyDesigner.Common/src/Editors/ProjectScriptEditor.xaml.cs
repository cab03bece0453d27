/*
 * Backs the editor for a project script. ProjectScriptEditorViewModel wraps a ProjectScript and
 * exposes its language, path, run-during-save, active and name values as two-way properties that
 * write straight into the script and raise change notifications. It also offers commands to
 * compile or run the script. Both commands go through the dispatcher's ProcessScript; they differ
 * in the flag they pass, and only compile reports success. Either failure shows a warning and
 * opens the output window. CanEdit and ReadOnly come from the script's definition metadata.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Base;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;
namespace Norrovio.OntologyDesigner.Common.Editors
{
    public partial class ProjectScriptEditor : BaseEditor
    {
        public ProjectScriptEditor()
        {
            InitializeComponent();
        }
    }

    public class ProjectScriptEditorViewModel : BaseViewModel
    {
        #region Fields

        private ProjectScript script;

        #endregion

        #region Private helpers

        /// <summary>
        /// ProcessScript is called with false here and with true in DoRunScript, and its boolean
        /// result decides which message box appears.
        /// </summary>
        private void DoCompileScript()
        {
            if (editorDispatcher.ProcessScript(script, false))
                editorDispatcher.Show("Compiled successfully!",
                                "Ontology Designer",
                                MessageBoxButton.OK,
                                MessageBoxImage.Information);
            else
            {
                editorDispatcher.Show("There were errors! See output window for details.",
                                "Ontology Designer",
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning);
                editorDispatcher.ShowOutput();
            }
        }

        private void DoRunScript()
        {
            // A successful run is silent; only failure gives feedback, with the same warning and
            // output window as the compile path.
            if (!editorDispatcher.ProcessScript(script, true))
            {
                editorDispatcher.Show("There were errors! See output window for details.",
                                        "Ontology Designer",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Warning);
                editorDispatcher.ShowOutput();
            }
        }

        #endregion

        public ProjectScriptEditorViewModel(object newScript, IEditorDispatcher dispatcher)
            : base(dispatcher)
        {
            ObjectHelper.CheckNotNull(newScript, "newScript");
            // Null and non-ProjectScript arguments are both rejected here, so the properties below
            // can use script without checks.
            if (!(newScript is ProjectScript))
                throw new ArgumentException("newScript");

            this.script = (newScript as ProjectScript);

            CompileScriptCommand = new SimpleCommand(obj => DoCompileScript());
            RunScriptCommand = new SimpleCommand(obj => DoRunScript());
        }

        #region Properties

        public bool CanEdit { get { return !((script.Metadata as DefinitionMetadata).IsReadOnly); } }
        /// <summary>
        /// Mirror of CanEdit for bindings that need the opposite sense; both read the metadata on
        /// every access, so they follow its current IsReadOnly value.
        /// </summary>
        public bool ReadOnly { get { return !CanEdit; } }

        public ScriptLanguages Language
        {
            get { return script.Language.Value; }
            set
            {
                script.Language.Value = value;
                OnPropertyChanged("Language");
            }
        }

        public string Path
        {
            get { return script.Path.Value; }
            set
            {
                script.Path.Value = value;
                OnPropertyChanged("Path");
            }
        }

        public bool RunDuringSave
        {
            get { return script.RunDuringSave.Value; }
            set
            {
                script.RunDuringSave.Value = value;
                OnPropertyChanged("RunDuringSave");
            }
        }

        public bool Active
        {
            get { return script.Active.Value; }
            set
            {
                script.Active.Value = value;
                OnPropertyChanged("Active");
            }
        }

        public string Name
        {
            get { return this.script.Name.Value; }
            set
            {
                this.script.Name.Value = value;
                OnPropertyChanged("Name");
                // Unlike the other setters, a rename also notifies the dispatcher that this
                // script's tree item changed, after the property change is raised.
                editorDispatcher.NotifyTreeStructureItemChanged(script);
            }
        }

        public ICommand CompileScriptCommand { get; private set; }
        public ICommand RunScriptCommand { get; private set; }

        public override BaseObject EditedObject
        {
            get { return this.script; }
        }
        #endregion
    }
}
