/*
 * Code-behind for the property class editor. It fills the base class combo box with every
 * PropertyBaseClassTypes value and sets C# syntax highlighting on three template editors. It also
 * pushes template text into the view model when a template editor loses focus. The view model is
 * whatever DataContext holds; when that is not a PropertyClassEditorViewModel, every handler does
 * nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    /// <summary>
    /// Interaction logic for PropertyClassEditor.xaml
    /// </summary>
    public partial class PropertyClassEditor : BaseEditor
    {
        private PropertyClassEditorViewModel Model
        {
            get { return this.DataContext as PropertyClassEditorViewModel; }
        }

        public PropertyClassEditor()
        {
            InitializeComponent();

            // The items follow the enum's declaration order and are added once, at construction.
            foreach (var item in Enum.GetValues(typeof(PropertyBaseClassTypes)))
            {
                cbBaseClasses.Items.Add(item);
            }

            // Highlighting is looked up by name from the shared AvalonEdit HighlightingManager.
            icTemplateTextEditor.SyntaxHighlighting = ICSharpCode.AvalonEdit.Highlighting.HighlightingManager.Instance.GetDefinition("C#");

            icInterfaceTemplateTextEditor.SyntaxHighlighting = ICSharpCode.AvalonEdit.Highlighting.HighlightingManager.Instance.GetDefinition("C#");
            icODataTemplateTextEditor.SyntaxHighlighting = ICSharpCode.AvalonEdit.Highlighting.HighlightingManager.Instance.GetDefinition("C#");
        }

        /// <summary>
        /// Reference comparison against the view model's edited property class; it is false when no
        /// view model is bound.
        /// </summary>
        public override bool IsEditing(object item)
        {
            return Model != null && Model.EditedObject == item;
        }

        /// <summary>
        /// Template text is committed on focus loss rather than on every keystroke, so edits reach
        /// the property class only when focus leaves the editor.
        /// </summary>
        private void ictTemplate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Model != null)
                Model.TemplateSourceChanged();
        }

        private void ictTemplateAPI_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Model != null)
                Model.TemplateAPISourceChanged();
        }

        private void ictTemplateTypeScript_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Model != null)
                Model.TemplateTypeScriptSourceChanged();
        }

        private void ictInterfaceTemplate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Model != null)
                Model.InterfaceTemplateChanged();
        }

        private void ictODataTemplate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Model != null)
                Model.ODataTemplateChanged();
        }
    }
}
