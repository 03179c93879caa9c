/*
 * Shows a bound string, or the binding parameter's text when the value is null, empty or not a
 * string. For example, an empty name falls back to the parameter. ConvertBack yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    [System.Windows.Data.ValueConversion(typeof(object), typeof(string))]
    public class EmptyStringFallbackToResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var valueStr = value as string;
            if (string.IsNullOrEmpty(valueStr))
            {
                return parameter as string;
            }

            return valueStr;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
