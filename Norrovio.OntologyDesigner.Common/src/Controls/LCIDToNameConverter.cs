/*
 * Formats an integer culture identifier as display text of the form name (code, identifier). For
 * example, a description with Name X, Code x and LCID 7 gives "X (x, 7)".
 */
using System;
using System.Windows;
using System.Windows.Data;

using Norrovio.OntologyDesigner.Common.Editors.Proxies;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class LCIDToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-int input leaves the target unchanged through Binding.DoNothing, while an
            // unknown identifier gives an empty string rather than null.
            if (value is int)
            {
                Common.CultureDescription culture_description = Common.CultureDescriptions.Find((int)value);
                if (culture_description != null)
                {
                    return culture_description.Name + " (" + culture_description.Code + ", " + culture_description.LCID.ToString() + ")";
                }
                else
                    return string.Empty;
            }
            else
                return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
