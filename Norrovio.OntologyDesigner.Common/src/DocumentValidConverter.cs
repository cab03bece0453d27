/*
 * The reverse of DocumentInvalidConverter: any bound value that is not null shows the element, and
 * null hides it while keeping its layout space.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Norrovio.OntologyDesigner.Common
{
    public class DocumentValidConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Visibility.Hidden;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Converting back is not supported and throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
