/*
 * Maps an integer culture identifier to an image resource through that culture's Flag key, looked
 * up in a ResourceDictionary assigned from outside. The dictionary must be set before use, and
 * until it is, every value is left unconverted.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

using Norrovio.OntologyDesigner.Common.Editors.Proxies;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public class LCIDToImageSourceConverter : IValueConverter
    {
        ResourceDictionary resourceDictionary;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-int value, or no dictionary yet, returns Binding.DoNothing, so the target
            // keeps its current value.
            if (value is int && resourceDictionary != null)
            {
                Common.CultureDescription culture_description = Common.CultureDescriptions.Find((int)value);
                if (culture_description != null)
                {
                    string key = culture_description.Flag;
                    // An unknown culture and a Flag key missing from the dictionary both give
                    // null, which clears the image.
                    if (resourceDictionary.Contains(key))
                        return resourceDictionary[key];
                    return null;
                }
                else
                    return null;
            }
            else
                return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public ResourceDictionary ResourceDictionary
        {
            get { return resourceDictionary; }
            set { resourceDictionary = value; }
        }
    }
}
