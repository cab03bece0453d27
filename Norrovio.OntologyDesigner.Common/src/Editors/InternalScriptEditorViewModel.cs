/*
 * Backs an editor for one internal script. It exposes the script's flags, a read-only state taken
 * from its metadata, and a text document holding the source of the repository script whose Id
 * matches the script's Id. Choosing another repository script rewrites that Id, reloads the
 * document and tells the dispatcher the tree item changed. The run command hands the script to the
 * dispatcher and opens the output window when processing fails.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Document;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Scripts;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class InternalScriptEditorViewModel : BaseViewModel
    {
        private InternalScript script;
        private TextDocument document;

        /// <summary>
        /// A false result from ProcessScript counts as failure: the user gets a warning box, then
        /// the output window opens so the errors can be read.
        /// </summary>
        private void DoRunScript()
        {
            if (!editorDispatcher.ProcessScript(script, true))
            {
                editorDispatcher.Show("There were errors! See output window for details.", "Ontology Designer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                editorDispatcher.ShowOutput();
            }
        }

        /// <summary>
        /// The type is checked before the cast, so a wrong object fails with ArgumentException
        /// instead of leaving script null. script must be assigned before the document is built,
        /// because SelectedScript reads its Id.
        /// </summary>
        public InternalScriptEditorViewModel(object newScript, IEditorDispatcher dispatcher)
            : base(dispatcher)
        {
            ObjectHelper.CheckNotNull(newScript, "newScript");
            if (!(newScript is InternalScript))
                throw new System.ArgumentException("newScript");
            script = newScript as InternalScript;
            RunScriptCommand = new SimpleCommand(obj =>
                {
                    DoRunScript();
                });
            // Single requires exactly one repository entry equal to the selected script and throws
            // when there is none, for example when no repository script has the script's Id.
            document =
                new TextDocument(
                    ScriptRepository.Scripts.Where(s => s == SelectedScript).Single().Source);
        }

        public bool CanEdit
        {
            // Read-only state comes from the script's DefinitionMetadata; ReadOnly below is simply
            // its negation, for bindings that need the inverse.
            get { return !((script.Metadata as DefinitionMetadata).IsReadOnly); }
        }

        public bool ReadOnly
        {
            get { return !CanEdit; }
        }

        public ScriptInfo SelectedScript
        {
            get
            {
                // The lookup runs on every read and returns null when no repository script carries
                // the script's Id.
                return ScriptRepository.Scripts
                    .Where(s => s.Id == script.Id.Value).FirstOrDefault();
            }
            set
            {
                // Order matters here: the Id changes first, so the SelectedScript notification and
                // UpdateScriptSource both see the new selection; the tree is notified last.
                script.Id.Value = value.Id;
                OnPropertyChanged("SelectedScript");
                UpdateScriptSource();
                editorDispatcher.NotifyTreeStructureItemChanged(script);
            }
        }

        private void UpdateScriptSource()
        {
            // A new TextDocument replaces the old one, and raising Document makes the bound editor
            // pick up the new source.
            document =
                new TextDocument(
                    ScriptRepository.Scripts.Where(s => s == SelectedScript).Single().Source);
            OnPropertyChanged("Document");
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

        public TextDocument Document
        {
            get { return document; }
            set
            {
                document = value;
                OnPropertyChanged("Document");
            }
        }

        public ICommand RunScriptCommand
        {
            get;
            private set;
        }

        public override Base.Ontology.BaseObject EditedObject
        {
            get
            {
                return script;
            }
        }
    }
}
