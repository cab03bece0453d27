using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.Utils.Helpers;
using System.Reflection;
using ICSharpCode.AvalonEdit;
using System.Xml;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using ICSharpCode.AvalonEdit.Highlighting;

namespace Norrovio.OntologyDesigner.Common.Editors {
    /// <summary>
    /// Interaction logic for InternalScriptEditor.xaml
    /// </summary>
    public partial class InternalScriptEditor: BaseEditor {
        /// <summary>
        /// Return the editor's view model object.
        /// </summary>
        InternalScriptEditorViewModel Model {
            // This is null until the DataContext is set to an InternalScriptEditorViewModel.
            get { return this.DataContext as InternalScriptEditorViewModel; }
        }

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public InternalScriptEditor() {
            // This must run first, because icTextEditor is assigned by InitializeComponent.
            InitializeComponent();

            // load our custom highlighting definition
            IHighlightingDefinition customHighlighting;
            // This runs for every editor instance, so the definition is loaded again and
            // registered again under "Python" for ".py". The name must match the embedded
            // resource's manifest name. GetManifestResourceStream returns null when no resource
            // has that name.
            using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("Norrovio.OntologyDesigner.Common.Resources.Python.xshd")) {
                // With DTD processing prohibited, a DOCTYPE in the resource makes the reader throw
                // XmlException instead of processing it.
                XmlReader reader = new XmlTextReader(s) { DtdProcessing = DtdProcessing.Prohibit };
                // References to other definitions are resolved through
                // HighlightingManager.Instance.
                customHighlighting = ICSharpCode.AvalonEdit.Highlighting.Xshd.HighlightingLoader.Load(reader, HighlightingManager.Instance);
            }
            // and register it in the HighlightingManager
            HighlightingManager.Instance.RegisterHighlighting("Python", new string[] { ".py" }, customHighlighting);

            // set the text editor highlighting
            icTextEditor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinition("Python");
        }

        #endregion

        #region Query

        /// <summary>
        /// See <see cref="BaseEditor"/>.
        /// </summary>
        /// <param name="item"><see cref="EditorDescriptor"/> instance.</param>
        /// <returns><code>true</code> if this editor can be used to edit the item otherwise <code>false</code>.</returns>
        public override bool IsEditing(Object item) {
            // This is a reference comparison with the edited object. It is false while no model is
            // set.
            return Model != null && Model.EditedObject == item;
        }
        #endregion
    }
}
