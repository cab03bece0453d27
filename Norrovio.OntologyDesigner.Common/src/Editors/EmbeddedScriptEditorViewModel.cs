/*
 * View model over an EmbeddedScript. Simple settings such as language, flags, name and source read
 * and write the script's value holders directly. The source text is edited through a separate
 * AvalonEdit TextDocument, which is copied back to the script only when SourceChanged is called
 * and the script is editable. Compile and run commands hand the script to the dispatcher and
 * report failures through a message box plus the output window.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.Utils.Helpers;

using ICSharpCode.AvalonEdit.Document;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class EmbeddedScriptEditorViewModel : BaseViewModel
    {
        private EmbeddedScript script;
        private TextDocument document;

        public EmbeddedScriptEditorViewModel(object newScript, IEditorDispatcher dispatcher) : base(dispatcher)
        {
            Norrovio.Utils.Helpers.ObjectHelper.CheckNotNull(newScript, "newScript");
            if (!(newScript is EmbeddedScript)) { throw new ArgumentException("newScript"); }
            script = (newScript as EmbeddedScript);
            // A null stored source starts as an empty document.
            document = new TextDocument(script.Source.Value ?? "");

            CompileScriptCommand = new SimpleCommand(delegate(object obj) { DoCompileScript(); });
            RunScriptCommand = new SimpleCommand(delegate(object obj) { DoRunScript(); });
        }

        private void DoCompileScript()
        {
            // The second argument is false here and true in DoRunScript; that flag is the only
            // difference between the two calls.
            if (editorDispatcher.ProcessScript(script, false))
            {
                editorDispatcher.Show("Compiled successfully!", "Ontology Designer", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                editorDispatcher.Show("There were errors! See output window for details.", "Ontology Designer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                editorDispatcher.ShowOutput();
            }
        }

        /// <summary>
        /// Unlike compiling, a successful run shows no message.
        /// </summary>
        private void DoRunScript()
        {
            if (!editorDispatcher.ProcessScript(script, true))
            {
                editorDispatcher.Show("There were errors! See output window for details.", "Ontology Designer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                editorDispatcher.ShowOutput();
            }
        }

        public void SourceChanged()
        {            
            // For read-only scripts the stored source is kept, so text typed into the document is
            // never written back.
            if (!ReadOnly) { script.Source.Value = document.Text; }
        }

        public bool CanEdit
        {
            get { return !(script.Metadata as Specialized.Ontology.DefinitionMetadata).IsReadOnly; }
        }

        public bool ReadOnly
        {
            get { return !CanEdit; }
        }

        public ScriptLanguages Language
        {
            get { return script.Language.Value; }
            set
            {
                script.Language.Value = value;
                OnPropertyChanged("Language");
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
            get { return script.Name.Value; }
            set
            {
                script.Name.Value = value;
                OnPropertyChanged("Name");
                // Renaming is also reported to the dispatcher so the tree item for this script can
                // refresh.
                editorDispatcher.NotifyTreeStructureItemChanged(script);
            }
        }

        public TextDocument Document
        {
            get { return document; }
            // Replacing the document does not touch the script; its text is copied only by
            // SourceChanged.
            set { document = value; OnPropertyChanged("Document"); }
        }

        public string Source
        {
            get { return script.Source.Value; }
            // Writes the script directly; Document is not rebuilt from the new value.
            set { script.Source.Value = value; OnPropertyChanged("Source"); }
        }

        public ICommand CompileScriptCommand { get; private set; }
        public ICommand RunScriptCommand { get; private set; }

        public override BaseObject EditedObject
        {
            get { return script; }
        }
    }
}
