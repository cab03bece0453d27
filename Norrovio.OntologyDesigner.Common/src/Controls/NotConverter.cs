/*
 * Binding converters for boolean logic: one ANDs all bound values and the other negates a single
 * value. Either one returns Binding.DoNothing when an input is not a bool, which leaves the target
 * unchanged. Neither converts back, so both fit only source-to-target bindings.
 */
using System;
using System.Windows.Data;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    class AndConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            foreach (var value in values)
            {
                if (!(value is bool)) return Binding.DoNothing;
            }                      
            bool flag = true;                
            // The loop stops at the first false, so {true, false, true} ends after the second
            // value with false. An empty values array leaves flag true.
            for (int i = 0; i < values.Length && flag; flag &= (bool)values[i], i++);
            return flag;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class NotConverter : IValueConverter
    {        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is bool))
            {
                return System.Windows.Data.Binding.DoNothing;
            }
            return !((bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
