/*
 * A TextBox with one extra dependency property, ImageContent, which can hold any object for a
 * control template to bind to. The class adds no behaviour of its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class ObjectNameTextBox : TextBox
    {
        #region Dependency properties declaration

        public static readonly DependencyProperty ImageContentProperty = DependencyProperty.Register(
            "ImageContent", typeof(object), typeof(ObjectNameTextBox), new PropertyMetadata(null));

        #endregion

        #region Type initializer

        static ObjectNameTextBox()
        {
            // Makes WPF apply a default style keyed on ObjectNameTextBox rather than the TextBox
            // one, so a template for this type can present ImageContent.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ObjectNameTextBox), new FrameworkPropertyMetadata(typeof(ObjectNameTextBox)));
        }

        #endregion


        #region Properties 

        public object ImageContent
        {
            get { return GetValue(ImageContentProperty); }
            set { SetValue(ImageContentProperty, value); }
        }

        #endregion
    }
}
