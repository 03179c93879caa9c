// Stand-in for the maker's WPFCommonFiles.Converters.FilePathConverter.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;

namespace WPFCommonFiles.Converters
{
    /// <summary>Shows a media's file path, media type and stream tag as the file's name, with the tag after it.</summary>
    public class FilePathConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var name = Path.GetFileName(values[0] as string ?? string.Empty);
            var streamTag = values.Length > 2 ? values[2] as string : null;
            return string.IsNullOrEmpty(streamTag) || string.IsNullOrEmpty(name) ? name : name + " (" + streamTag + ")";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
