/*
 * Shows the element only while the bound value is null and hides it otherwise; Hidden keeps the
 * element's layout space, unlike Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Norrovio.OntologyDesigner.Common
{
    public class DocumentInvalidConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }

        /// <summary>
        /// The converter is one-way only, so converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
