/*
 * Lets XAML give a ContentControl its content by resource key through an attached property.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Utils
{
    public static class ContentControlHelper
    {
        public static readonly DependencyProperty ContentResourceKeyProperty =
            DependencyProperty.RegisterAttached("ContentResourceKey",
            typeof(object),
            typeof(ContentControlHelper),
            new PropertyMetadata(null, ContentResourceKeyChanged));

        /// <summary>
        /// A resource reference makes Content follow later changes to that resource; a null key
        /// clears Content, and targets that are not ContentControls are ignored.
        /// </summary>
        private static void ContentResourceKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ContentControl element) {
                if (e.NewValue != null) {
                    element.SetResourceReference(ContentControl.ContentProperty, e.NewValue);
                }
                else {
                    element.Content = null;
                }
            }
        }

        /// <summary>
        /// This Set and Get pair is what XAML needs to use the attached property.
        /// </summary>
        public static void SetContentResourceKey(ContentControl element, Object value)
        {
            element.SetValue(ContentResourceKeyProperty, value);
        }

        public static Object GetContentResourceKey(ContentControl element)
        {
            return element.GetValue(ContentResourceKeyProperty);
        }
    }
}
