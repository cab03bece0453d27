/*
 * Text box whose default style is keyed to its own type. If the applied template has a part named
 * bClear, a click on it empties the text. Templates without that part get no clear action.
 */
using System.Windows.Controls;
using System.Windows.Baml2006;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class FilterTextBox : System.Windows.Controls.TextBox
    {
        static FilterTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FilterTextBox), new FrameworkPropertyMetadata(typeof(FilterTextBox)));
        }

        public override void OnApplyTemplate()
        {
            var buttonCandidate = GetTemplateChild("bClear");
            if (buttonCandidate != null)
            {
                (buttonCandidate as Button).Click += HandleClearButtonClick;
            }          
            base.OnApplyTemplate();
        }

        public void HandleClearButtonClick(object sender, RoutedEventArgs args)
        {
            Text = "";
        }
    }
}
