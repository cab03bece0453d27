/*
 * Passes the bound value through unchanged in both directions, so a binding can fill its converter
 * slot without altering the value.
 */
using System;
using System.Windows.Data;

namespace Norrovio.OntologyDesigner.Common
{
    public class DummyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
