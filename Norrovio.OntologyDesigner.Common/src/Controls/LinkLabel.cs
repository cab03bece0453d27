/*
 * A Label that acts as a link: a left mouse press hands the Href string to Process.Start. It does
 * nothing while Href is empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class LinkLabel : Label
    {
        #region Dependency properties

        /// <summary>
        /// Href defaults to an empty string, which keeps the click action off until a value is set.
        /// </summary>
        public static readonly DependencyProperty HrefProperty = DependencyProperty.Register(
            "Href", typeof(string), typeof(LinkLabel), new PropertyMetadata(System.String.Empty));

        #endregion

        #region Type initializer

        static LinkLabel()
        {
            // Points the default style key at LinkLabel, so a theme style keyed on this type is
            // used instead of the plain Label style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LinkLabel), new FrameworkPropertyMetadata(typeof(LinkLabel)));
        }

        #endregion

        #region Overrides

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (!System.String.IsNullOrEmpty(Href))
            {
                System.Diagnostics.Process.Start(Href);
            }
        }

        #endregion

        #region Properties

        public string Href
        {
            get { return (string)GetValue(HrefProperty); }
            set { SetValue(HrefProperty, value); }
        }

        #endregion
    }
}
