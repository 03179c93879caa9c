/*
 * Turns bound values into display text and parses edited text back into the type held in
 * SourceType. Convert applies the binding parameter as a format string when one is given.
 * ConvertBack uses the table entry for double and otherwise the type's TypeDescriptor converter.
 * Any parse failure becomes UnsetValue, so the binding leaves the source unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFPropertiesPanel.Converters
{
    public class GeneralStringConverter : IValueConverter
    {
        /// <summary>
        /// ConvertBack needs this set, because it picks the parser for the edited text.
        /// </summary>
        public Type SourceType { get; set; }

        private static readonly Dictionary<Type, Func<string, object>> _conversionTable =
            new Dictionary<Type, Func<string, object>>
            {
                [typeof(double)] = value => double.Parse(value)
            };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return DependencyProperty.UnsetValue;
            }

            if (parameter is string format)
            {
                // With format "{0:F2}" and value 3.14159, the result is "3.14".
                return string.Format(format, value);
            }

            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            var str = value.ToString();

            // Types not in the table, such as int, fall back to TypeDescriptor.GetConverter for
            // the same type.
            if (!_conversionTable.TryGetValue(SourceType, out var conversionFunc))
            {
                var converter = TypeDescriptor.GetConverter(SourceType);
                conversionFunc = (e) => converter.ConvertFromString(e);
            }
            
            try
            {
                return conversionFunc(str);
            }
            catch (Exception)
            {
                return DependencyProperty.UnsetValue;
            }
        }
    }
}
