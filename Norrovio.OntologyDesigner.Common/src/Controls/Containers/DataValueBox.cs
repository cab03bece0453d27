using System.Windows;
using System.Windows.Controls;

namespace Norrovio.OntologyDesigner.Common.Controls.Containers
{
    /// <summary>
    /// A settings box that holds data value (ie. value elemets in INI, JSON and XML format).
    /// </summary>
    public class DataValueBox : ContentControl
    {
        /// <summary>
        /// The default is null here, while the other setting boxes default Key to an empty string.
        /// </summary>
        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register("Key", typeof(string), typeof(DataValueBox),
            new PropertyMetadata(null));

        static DataValueBox()
        {
            // This makes the control take its look from the theme style keyed to DataValueBox
            // instead of the ContentControl style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataValueBox), new FrameworkPropertyMetadata(typeof(DataValueBox)));
        }

        /// <summary>
        /// Gets or sets the key string for this instance.
        /// </summary>
        public string Key
        {
            get { return (string)this.GetValue(KeyProperty); }
            set { this.SetValue(KeyProperty, value); }
        }
    }
}
