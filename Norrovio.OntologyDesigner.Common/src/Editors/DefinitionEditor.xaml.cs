/*
 * Code-behind for the definition editor view. It reads its model from the DataContext and reports
 * that it is editing an item only when that item is the exact object the model edits.
 */
using System.Windows.Controls;
using Norrovio.OntologyDesigner.Common.Common;
using System.Windows;
using Norrovio.OntologyDesigner.Common.EditorDependencies;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using System.Windows.Markup;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Controls;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.OntologyDesigner.Common.Utils;
using System.Windows.Controls.Primitives;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public partial class DefinitionEditor : BaseEditor
    {
        /// <summary>
        /// The as-cast yields null when the DataContext is unset or holds another type, so callers
        /// must handle a null model.
        /// </summary>
        private DefinitionEditorViewModel Model { get { return DataContext as DefinitionEditorViewModel; } }

        public DefinitionEditor()
        {
            InitializeComponent();
        }

        public override bool IsEditing(object item)
        {
            // EditedObject is typed BaseObject while item is object, so this is a reference
            // comparison; an equal but distinct instance does not count.
            return Model != null && Model.EditedObject == item;
        }
    }
}
