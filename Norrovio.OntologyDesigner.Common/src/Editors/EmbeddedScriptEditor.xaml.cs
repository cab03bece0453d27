/*
 * Script editing view. The constructor fills the language combo box with every ScriptLanguages
 * value and registers a Python highlighting definition, loaded from an embedded resource, with the
 * shared AvalonEdit highlighting manager. Selecting a language switches the text editor's
 * highlighting. Losing focus pushes the edited text to the view model, so typed source reaches the
 * script only at that point.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using System.Reflection;
using System.IO;
using System.Xml;

using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using ICSharpCode.AvalonEdit.Document;

using Norrovio.OntologyDesigner.Common.Controls.Containers;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public partial class EmbeddedScriptEditor : BaseEditor
    {
        private EmbeddedScriptEditorViewModel Model
        {
            get { return DataContext as EmbeddedScriptEditorViewModel; }
        }

        public EmbeddedScriptEditor()
        {
            InitializeComponent();

            foreach (ScriptLanguages sl in Enum.GetValues(typeof(ScriptLanguages)))
            {
                cbLanguage.Items.Add(sl);
            }

            // Registration targets the process-wide HighlightingManager.Instance and runs again
            // each time an editor is constructed.
            Stream iStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Norrovio.OntologyDesigner.Common.Resources.Python.xshd");
            XmlReader reader = new XmlTextReader(iStream);
            IHighlightingDefinition highlightDef = HighlightingLoader.Load(reader, HighlightingManager.Instance);
            HighlightingManager.Instance.RegisterHighlighting("Python", new string[] { ".py" }, highlightDef);
        }
        
        private void HandleLanguageChanged(object sender, SelectionChangedEventArgs e)
        {
            // Python gets the registered definition, a cleared selection removes highlighting, and
            // any other language value throws InvalidOperationException.
            if ((cbLanguage.SelectedItem is ScriptLanguages) && (ScriptLanguages)cbLanguage.SelectedItem == ScriptLanguages.Python)
            {
                icTextEditor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinition("Python");
            }
            else if (cbLanguage.SelectedItem == null)
            {
                icTextEditor.SyntaxHighlighting = null;
            }
            else
            {
                throw new InvalidOperationException("Internal error: unsupported script language!");
            }
        }

        private void icTextEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Model != null) { Model.SourceChanged(); }
        }        
    }
}
