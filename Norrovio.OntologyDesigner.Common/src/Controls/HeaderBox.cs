/*
 * A content control that shows a title string and an optional close button, with its look taken
 * from a default style keyed on its own type. When a template is applied, a Button named
 * PART_CloseButton is hooked so that each click raises the CloseClick routed event. Handlers
 * subscribe through the CloseClick accessors. ShowCloseButton only stores a flag here, so any
 * showing or hiding must be done by the template.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class HeaderBox : ContentControl
    {
        static HeaderBox()
        {
            // Without this override WPF would apply the ContentControl style, and the template
            // with the header and close button would never load.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HeaderBox), new FrameworkPropertyMetadata(typeof(HeaderBox)));
        }

        #region Properties

        /// <summary>
        /// Specifies the title for the current box.
        /// </summary>
        public string Header {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        /// <summary>
        /// An unset header defaults to an empty string rather than null, so bindings in the
        /// template see no null.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(HeaderBox), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Displays / hides Close button.
        /// </summary>
        public bool ShowCloseButton {
            get { return (bool)GetValue(ShowCloseButtonProperty); }
            set { SetValue(ShowCloseButtonProperty, value); }
        }
        public static readonly DependencyProperty ShowCloseButtonProperty =
            DependencyProperty.Register("ShowCloseButton", typeof(bool), typeof(HeaderBox), new PropertyMetadata(false));

        #endregion

        #region Events

        // Close 
        public static readonly RoutedEvent CloseClickEvent =
            EventManager.RegisterRoutedEvent("CloseClick", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(HeaderBox));

        /// <summary>
        /// Occurs when the Close button is clicked
        /// </summary>
        public event RoutedEventHandler CloseClick {
            add { AddHandler(CloseClickEvent, value); }
            remove { RemoveHandler(CloseClickEvent, value); }
        }


        // Raised when user clicks the Close button
        private void HandleCloseButtonClick(object sender, RoutedEventArgs e)
        {
            // CloseClick is registered as Direct, so only handlers attached to this HeaderBox run;
            // the event does not bubble up to parent elements.
            RaiseEvent(new RoutedEventArgs(HeaderBox.CloseClickEvent));
            
        }

        #endregion

        public override void OnApplyTemplate()
        {
            var closeButton = GetTemplateChild("PART_CloseButton");
            // If the template has no part with this name, or the part is not a Button, no click is
            // hooked and CloseClick is never raised.
            if (closeButton != null && closeButton is Button)
                (closeButton as Button).Click += HandleCloseButtonClick;

            base.OnApplyTemplate();
        }
        
    }
}
