/*
 * Gives true for a non-empty string and false for an empty one.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    internal class TextNotEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null is not a String here, so a null value leaves the target unchanged instead of
            // giving false.
            if (!(value is String))
                return Binding.DoNothing;

            return !String.IsNullOrEmpty((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
