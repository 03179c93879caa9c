/*
 * Shows a bound angle in degrees and turns edited degrees back into radians. Values that can't
 * become a double yield UnsetValue instead.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFPropertiesPanel.Converters
{
    public class RadiansToDegreesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var angle = 0.0;
            try
            {
                angle = System.Convert.ToDouble(value);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException)
            {
                // return something sensible to indicate you can't do this calc
                return DependencyProperty.UnsetValue;
            }

            // For example, π/2 radians gives (π/2 / π) * 180 = 90 degrees.
            return ( angle / Math.PI) * 180d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var angle = 0.0;
            try
            {
                angle = System.Convert.ToDouble(value);

            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException)
            {
                // return something sensible to indicate you can't do this calc
                return DependencyProperty.UnsetValue;
            }
            // For example, 180 degrees gives (180 * π) / 180 ≈ 3.14159 radians.
            return (angle * Math.PI) / 180;
        }
    }
}
