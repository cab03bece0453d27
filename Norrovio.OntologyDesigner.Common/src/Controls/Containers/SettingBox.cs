using System.Windows;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Controls.Containers
{
    /// <summary>
    /// A content control which is designed to display a label along with a value.
    /// </summary>
    public class SettingBox : ContentControl
    {
        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register("Key", typeof(string), typeof(SettingBox),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// IsEditable and IsEdited together drive EditControlsAvailable. Neither one alone shows
        /// the edit controls.
        /// </summary>
        public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable", typeof(bool), typeof(SettingBox),
            new PropertyMetadata(false, new PropertyChangedCallback(IsEditablePropertyChanged)));
        public static readonly DependencyProperty IsEditedProperty = DependencyProperty.Register("IsEdited", typeof(bool), typeof(SettingBox),
            new PropertyMetadata(false, new PropertyChangedCallback(IsEditedPropertyChanged)));

        /// <summary>
        /// Registered read-only, so only SettingBox itself changes it, from the two callbacks.
        /// </summary>
        private static readonly DependencyPropertyKey EditControlsAvailablePropertyKey = DependencyProperty.RegisterReadOnly("EditControlsAvailable", typeof(bool), typeof(SettingBox),
            new PropertyMetadata(false));
        public static readonly DependencyProperty EditControlsAvailableProperty = EditControlsAvailablePropertyKey.DependencyProperty;

        public static readonly DependencyProperty HintContentProperty = DependencyProperty.Register("HintContent", typeof(object), typeof(SettingBox),
            new PropertyMetadata(null));

        static SettingBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SettingBox), new FrameworkPropertyMetadata(typeof(SettingBox)));
        }

        /// <summary>
        /// Gets or sets the key string which is usually display with the setting value in format <code>Key: value</code>.
        /// </summary>
        public string Key
        {
            get { return (string)this.GetValue(KeyProperty); }
            set { this.SetValue(KeyProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance should support editing.
        /// </summary>
        public bool IsEditable
        {
            get { return (bool)this.GetValue(IsEditableProperty); }
            set { this.SetValue(IsEditableProperty, value); }
        }
        private static void IsEditablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The type check ignores callbacks from any other DependencyObject.
            if (d is SettingBox) { (d as SettingBox).IsEditableChanged(); }
        }
        private void IsEditableChanged()
        {
            // Edit controls become available only when the box is editable and also being edited.
            EditControlsAvailable = IsEditable && IsEdited;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance should display current editing state.
        /// It is set to true, labels will be placed on the left with edit controls on the right. Otherwise
        /// will be said labels piled up on top with edit controls on the bottom.
        /// </summary>
        public bool IsEdited
        {
            get { return (bool)this.GetValue(IsEditedProperty); }
            set { this.SetValue(IsEditedProperty, value); }
        }
        private static void IsEditedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SettingBox) { (d as SettingBox).IsEditedChanged(); }
        }
        private void IsEditedChanged()
        {
            // Working out the value again here as well as in the IsEditable callback keeps the
            // result right whichever flag is set first.
            EditControlsAvailable = IsEditable && IsEdited;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is currently in single or group edit mode.
        /// </summary>
        public bool EditControlsAvailable
        {
            // Reading through the key's DependencyProperty gives the same value as
            // EditControlsAvailableProperty.
            get { return (bool)this.GetValue(EditControlsAvailablePropertyKey.DependencyProperty); }
            private set { this.SetValue(EditControlsAvailablePropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets the content to display for the toggle button tooltip.
        /// </summary>
        public object HintContent
        {
            get { return this.GetValue(HintContentProperty); }
            set { this.SetValue(HintContentProperty, value); }
        }
    }
}
