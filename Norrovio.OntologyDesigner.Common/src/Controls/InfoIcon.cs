/*
 * Control that adds no logic of its own beyond a HelpContent dependency property, typed as object
 * and null by default. The static constructor points its default style key at this type, so its
 * whole appearance, including how the help content is shown, comes from the matching theme style.
 */
using System.Windows.Controls;
using System.Windows;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class InfoIcon : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty HelpContentProperty = System.Windows.DependencyProperty.Register("HelpContent", typeof(object), typeof(InfoIcon), new PropertyMetadata(null));

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
        }

        static InfoIcon()
        {          
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InfoIcon), new FrameworkPropertyMetadata(typeof(InfoIcon)));
        }

        public object HelpContent
        {
            get
            {
                return GetValue(HelpContentProperty);
            }
            set
            {
                SetValue(HelpContentProperty, value);
            }
        }
    }
}
