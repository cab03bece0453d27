/*
 * Text box that looks up a default style keyed to its own type and adds an InfoTooltip dependency
 * property, typed as object and null by default, so any content can be bound and then shown by
 * that style's template.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class InfoEdit : System.Windows.Controls.TextBox
    {
        public static readonly DependencyProperty InfoTooltipProperty = DependencyProperty.Register("InfoTooltip", typeof(object), typeof(InfoEdit), new PropertyMetadata(null));

        static InfoEdit()
        {            
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InfoEdit), new FrameworkPropertyMetadata(typeof(InfoEdit)));
        }

        public object InfoTooltip
        {
            get
            {
                return GetValue(InfoTooltipProperty);
            }
            set
            {
                SetValue(InfoTooltipProperty, value);
            }
        }
        
    }
}
