/*
 * Picks the combo box item template by item type: string items get TextTemplate, and every other
 * item, null included, gets ContentTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.VSTheme {
    public class ComboBoxSelectionTemplateSelector : DataTemplateSelector {

        public DataTemplate TextTemplate {get; set;}
        public DataTemplate ContentTemplate {get; set;}

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {

            if (item is string)
                return TextTemplate;
            return ContentTemplate;
        }
    }
}
