/*
 * WPF view for editing a culture whose data context should be a CultureEditorViewModel; IsEditing
 * is true only when that model's edited object is the same reference as the item, and false when
 * no such model is set.
 */
using System.Windows;
using System.Windows.Controls;

using Norrovio.OntologyDesigner.Common.Controls.Containers;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public partial class CultureEditor : BaseEditor
    {
        private CultureEditorViewModel Model
        {
            get { return DataContext as CultureEditorViewModel; }
        }

        public CultureEditor()
        {
            InitializeComponent();
        }

        public override bool IsEditing(object item)
        {
            return Model != null && Model.EditedObject == item;
        }
    }
}
