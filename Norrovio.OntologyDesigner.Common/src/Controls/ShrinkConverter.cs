/*
 * Subtracts a double converter parameter from a double bound value. For example, a value of 300
 * with parameter 20 gives 280.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class ShrinkConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both must be boxed doubles. A parameter written as a plain XAML string is not a
            // double, so the value is left unchanged.
            if (value is double && parameter is double)
                return ((double)value - (double)parameter);
            else
                return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
