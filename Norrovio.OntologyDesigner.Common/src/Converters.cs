using System;
using System.Windows.Data;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common
{
    /// <summary>
    /// One-way converter: a true value renders italic, false renders normal, anything else leaves
    /// the target untouched.
    /// </summary>
    public class NativeToFontStyleConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts a native type to a font.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                if ((bool)value)
                    return FontStyles.Italic;
                else
                    return FontStyles.Normal;
            }

            // DoNothing keeps the target's current value, so non-bool input such as null does not
            // reset the style.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Use only in one-way bindings; a two-way binding would call this and throw.
            throw new NotImplementedException();
        }

        #endregion
    }

    /// <summary>
    /// Provides facilities for displaying the different user selectable TreeDisplayKind enum values 
    /// as string in the UI,
    /// </summary>
    /// 
    public class TreeDisplayKindContainer {
        #region Constructor

        public TreeDisplayKindContainer(TreeDisplayKinds kind) {
            this.kind = kind;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the description of the display kind as an UI displayable string.
        /// </summary>
        /// <returns>Description as an string</returns>
        public override string ToString() {

            // Every TreeDisplayKinds member needs a DescriptionAttribute. A missing attribute, or
            // a value with no named member, makes one of the [0] lookups throw.
            return ((DescriptionAttribute)
            (typeof(TreeDisplayKinds).GetMember(kind.ToString())[0].GetCustomAttributes(typeof(DescriptionAttribute), false))[0]).
            Description;
        }
        #endregion

        #region Properties

        private TreeDisplayKinds kind;
        /// <summary>
        /// Gets the wrapped display kind
        /// </summary>
        public TreeDisplayKinds Kind {
            get { return this.kind; }
        }

        #endregion
    }

}
