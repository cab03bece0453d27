/*
 * Lets XAML fill an ObjectNameTextBox's ImageContent from a resource key through an attached
 * property.
 */
using System;
using System.Windows;
using Norrovio.OntologyDesigner.Common.Controls;

namespace Norrovio.OntologyDesigner.Common.Utils {
    public static class ObjectNameTextBoxHelper {
        public static readonly DependencyProperty ImageContentResourceKeyProperty =
            DependencyProperty.RegisterAttached("ImageContentResourceKey",
                typeof(object),
                typeof(ObjectNameTextBoxHelper),
                new PropertyMetadata(null, ContentResourceKeyChanged));

        /// <summary>
        /// A resource reference keeps ImageContent in step with later changes to the resource; a
        /// null key clears ImageContent, and elements of any other type are ignored.
        /// </summary>
        private static void ContentResourceKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is ObjectNameTextBox element) {
                if (e.NewValue != null) {
                    element.SetResourceReference(ObjectNameTextBox.ImageContentProperty, e.NewValue);
                }
                else {
                    element.ImageContent = null;
                }
            }
        }

        /// <summary>
        /// The Set and Get accessors are what XAML needs to use the attached property.
        /// </summary>
        public static void SetImageContentResourceKey(ObjectNameTextBox element, Object value) {
            element.SetValue(ImageContentResourceKeyProperty, value);
        }

        public static Object GetImageContentResourceKey(ObjectNameTextBox element) {
            return element.GetValue(ImageContentResourceKeyProperty);
        }
    }
}
