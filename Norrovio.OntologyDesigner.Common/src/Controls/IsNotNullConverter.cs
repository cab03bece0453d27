/*
 * Turns any bound value into a null test for WPF bindings. A Visibility target gets Visible or
 * Hidden, and any other target gets true or false. Only one-way bindings work, because converting
 * back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class IsNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(Visibility))
            {
                // Hidden rather than Collapsed, so an element bound to a null value still keeps
                // its layout space.
                if (value == null)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
            else
            {
                if (value == null)
                    return false;
                else
                    return true;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
