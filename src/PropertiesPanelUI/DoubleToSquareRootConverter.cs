/*
 * Shows a bound double as its square root and squares edited values back: 16 shows as 4, and
 * entering 4 stores 16. Both casts require boxed doubles.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public class DoubleToSquareRootConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return Math.Sqrt((double)value);
        }

        public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return Math.Pow((double)value, 2);
        }
    }
}
