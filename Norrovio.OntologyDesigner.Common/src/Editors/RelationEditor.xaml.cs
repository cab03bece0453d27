/*
 * Code-behind for the relation editor. Its constructor fills the relation type combo box with
 * every RelationTypes value. IsEditing tells the host whether this editor's model is already
 * showing a given item.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    /// <summary>
    /// Interaction logic for RelationEditor.xaml
    /// </summary>
    public partial class RelationEditor : BaseEditor
    {
        private RelationEditorViewModel Model
        {
            get
            {
                return this.DataContext as RelationEditorViewModel;
            }
        }
        public RelationEditor()
        {
            InitializeComponent();
            // Enum.GetValues lists the values in order of their underlying numbers, and the combo
            // box keeps that order.
            foreach (RelationTypes type in Enum.GetValues(typeof(RelationTypes)))
            {
                this.cbRelationType.Items.Add(type);
            }
        }

        public override bool IsEditing(object item)
        {
            // With no model attached this is false. Otherwise the edited object is compared with
            // the item by reference.
            return Model != null && Model.EditedObject == item;
        }
    }
}
