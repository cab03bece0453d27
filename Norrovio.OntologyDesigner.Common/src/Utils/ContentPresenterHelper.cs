/*
 * Lets XAML give a ContentPresenter its content by resource key through an attached property.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Utils {
    public static class ContentPresenterHelper {
        public static readonly DependencyProperty ContentResourceKeyProperty =
            DependencyProperty.RegisterAttached("ContentResourceKey",
                typeof(object),
                typeof(ContentPresenterHelper),
                new PropertyMetadata(null, ContentResourceKeyChanged));

        /// <summary>
        /// SetResourceReference keeps Content tied to the resource, so replacing it in a dictionary
        /// updates the presenter; a null key clears Content, and other element types are ignored.
        /// </summary>
        private static void ContentResourceKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is ContentPresenter element) {
                if (e.NewValue != null) {
                    element.SetResourceReference(ContentPresenter.ContentProperty, e.NewValue);
                }
                else {
                    element.Content = null;
                }
            }
        }

        /// <summary>
        /// XAML finds the attached property through this Set and Get pair.
        /// </summary>
        public static void SetContentResourceKey(ContentPresenter element, Object value) {
            element.SetValue(ContentResourceKeyProperty, value);
        }

        public static Object GetContentResourceKey(ContentPresenter element) {
            return element.GetValue(ContentResourceKeyProperty);
        }
    }
}
