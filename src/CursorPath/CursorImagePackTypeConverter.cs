/*
 * Turns a CursorImagePackType into its localized display name for one-way bindings, and each of
 * the four listed pack types maps to its own resource string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using InteropDependencies.CursorImage;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Converts the cursor image pack type to it's localized text version.
    /// </summary>
    public class CursorImagePackTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CursorImagePackType imagePackType;
            // Null, or any value that is not a CursorImagePackType, yields an empty string instead
            // of throwing.
            if (value is CursorImagePackType)
            {
                imagePackType = (CursorImagePackType)value;
            }
            else
            {
                return string.Empty;
            }
            // An enum value outside the four listed cases also falls through to an empty string.
            return imagePackType switch
            {
                CursorImagePackType.Recorded => WPFElementsRes.Properties.Resources.IDS_Cursor_Image_Type_Recorded,
                CursorImagePackType.Windows => WPFElementsRes.Properties.Resources.IDS_Cursor_Image_Type_Windows,
                CursorImagePackType.Mac => WPFElementsRes.Properties.Resources.IDS_Cursor_Image_Type_Mac,
                CursorImagePackType.Custom => WPFElementsRes.Properties.Resources.IDS_Cursor_Image_Type_Custom,
                _ => string.Empty,
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported, so a binding must not write values back through
            // this converter.
            throw new NotSupportedException();
        }
    }
}
