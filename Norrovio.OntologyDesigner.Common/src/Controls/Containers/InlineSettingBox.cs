using System.Windows;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Controls.Containers
{
    /// <summary>
    /// A settings box that supports hot editing and can contain UI elements that do not consist
    /// of a label.
    /// </summary>
    public class InlineSettingBox : ContentControl
    {
        /// <summary>
        /// Defaults to an empty string instead of null, so bindings to Key see a string.
        /// </summary>
        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register("Key", typeof(string), typeof(InlineSettingBox),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable", typeof(bool), typeof(InlineSettingBox),
            new PropertyMetadata(false, new PropertyChangedCallback(IsEditablePropertyChanged)));
        public static readonly DependencyProperty IsEditedProperty = DependencyProperty.Register("IsEdited", typeof(bool), typeof(InlineSettingBox),
            new PropertyMetadata(false, new PropertyChangedCallback(IsEditedPropertyChanged)));

        /// <summary>
        /// Only the control can set this, through the private key. Outside code can read or bind to
        /// it but cannot write it.
        /// </summary>
        private static readonly DependencyPropertyKey EditControlsAvailablePropertyKey = DependencyProperty.RegisterReadOnly("EditControlsAvailable", typeof(bool), typeof(InlineSettingBox),
            new PropertyMetadata(false));
        public static readonly DependencyProperty EditControlsAvailableProperty = EditControlsAvailablePropertyKey.DependencyProperty;

        public static readonly DependencyProperty HintContentProperty = DependencyProperty.Register("HintContent", typeof(object), typeof(InlineSettingBox),
            new PropertyMetadata(null));

        static InlineSettingBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InlineSettingBox), new FrameworkPropertyMetadata(typeof(InlineSettingBox)));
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
            // Both callbacks work out the same expression again. Whichever flag changes last,
            // EditControlsAvailable stays equal to IsEditable AND IsEdited.
            if (d is InlineSettingBox) { (d as InlineSettingBox).IsEditableChanged(); }
        }
        private void IsEditableChanged()
        {
            // For example, IsEdited can be true while IsEditable is false, and edit controls still
            // stay hidden.
            EditControlsAvailable = IsEditable && IsEdited;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance should display current editing state.
        /// </summary>
        public bool IsEdited
        {
            get { return (bool)this.GetValue(IsEditedProperty); }
            set { this.SetValue(IsEditedProperty, value); }
        }
        private static void IsEditedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is InlineSettingBox) { (d as InlineSettingBox).IsEditedChanged(); }
        }
        private void IsEditedChanged()
        {
            EditControlsAvailable = IsEditable && IsEdited;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is currently in single or group edit mode.
        /// </summary>
        public bool EditControlsAvailable
        {
            // Reads through the public read-only property, which is the same one exposed as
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
