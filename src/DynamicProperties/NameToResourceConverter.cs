/*
 * Turns a dynamic property name into the label shown in the UI. Known names are looked up in a
 * fixed table that gives a resource key, and the key is resolved through GetResourceString. Names
 * such as Color1 that are not in the table get a numbered color label, and any other name is shown
 * as it is. The conversion is one-way; ConvertBack always returns UnsetValue.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Text.RegularExpressions;
using NeverTranslateNS;
using WPFElementsRes.Properties;
using Res = WPFElementsRes.Properties.Resources;

namespace WPFPropertiesPanel.DynamicProperties
{
    public class NameToResourceConverter : IValueConverter
    {
        /// <summary>
        /// The setter rejects null, so Convert can call GetResourceString without a check; setting
        /// it replaces how table keys are resolved.
        /// </summary>
        public Func<string, string> GetResourceString
        {
            get => _getResourceString;
            set => _getResourceString = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// By default keys are resolved through the resource manager of the Resources class.
        /// </summary>
        Func<string, string> _getResourceString = Res.ResourceManager.GetString;

        /// <summary>
        /// Values are resource key names taken with nameof, so they follow the resource class; both
        /// Number and NumBlinds map to the same Count label.
        /// </summary>
        private static readonly Dictionary<string, string> _stringTable = new Dictionary<string, string>
        {
            // Named properties.  Don't hard code these names in your code.
            [NeverTranslateClass.NeverTranslate("Angle")] = nameof(Res.IDS_PropertyLabel_Angle),
            [NeverTranslateClass.NeverTranslate("Aspect")] = nameof(Res.IDS_PropertyLabel_Aspect),
            [NeverTranslateClass.NeverTranslate("Blur")] = nameof(Res.IDS_PropertyLabel_Blur),
            [NeverTranslateClass.NeverTranslate("Clockwise")] = nameof(Res.IDS_PropertyLabel_Clockwise),
            [NeverTranslateClass.NeverTranslate("Color")] = nameof(Res.IDS_PropertyLabel_Color),
            [NeverTranslateClass.NeverTranslate("Columns")] = nameof(Res.IDS_PropertyLabel_Columns),
            [NeverTranslateClass.NeverTranslate("Depth")] = nameof(Res.IDS_PropertyLabel_Depth),
            [NeverTranslateClass.NeverTranslate("FlipX")] = nameof(Res.IDS_PropertyLabel_FlipX),
            [NeverTranslateClass.NeverTranslate("FlipY")] = nameof(Res.IDS_PropertyLabel_FlipY),
            [NeverTranslateClass.NeverTranslate("Intensity")] = nameof(Res.IDS_PropertyLabel_Intensity),
            [NeverTranslateClass.NeverTranslate("Number")] = nameof(Res.IDS_PropertyLabel_Count),
            [NeverTranslateClass.NeverTranslate("NumBlinds")] = nameof(Res.IDS_PropertyLabel_Count),
            [NeverTranslateClass.NeverTranslate("Offset.x")] = nameof(Res.IDS_PropertyLabel_OffsetX),
            [NeverTranslateClass.NeverTranslate("Offset.y")] = nameof(Res.IDS_PropertyLabel_OffsetY),
            [NeverTranslateClass.NeverTranslate("Random")] = nameof(Res.IDS_PropertyLabel_Randomize),
            [NeverTranslateClass.NeverTranslate("Rows")] = nameof(Res.IDS_PropertyLabel_Rows),
            [NeverTranslateClass.NeverTranslate("Shadow")] = nameof(Res.IDS_PropertyLabel_Shadow),
            [NeverTranslateClass.NeverTranslate("Size")] = nameof(Res.IDS_PropertyLabel_Size),
            [NeverTranslateClass.NeverTranslate("Width")] = nameof(Res.IDS_PropertyLabel_Width),
            [NeverTranslateClass.NeverTranslate("Zoom")] = nameof(Res.IDS_PropertyLabel_Zoom)
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a string, including null, gives UnsetValue, so the binding
            // shows nothing.
            if (!(value is string name))
            {
                return DependencyProperty.UnsetValue;
            }

            // The dictionary uses the default comparer, so the lookup is case-sensitive; plain
            // Color is matched here before the numbered pattern is tried.
            if (_stringTable.TryGetValue(name, out string resourceKey))
            {
                return GetResourceString(resourceKey);
            }

            // Generic property name - Color1, Color2, etc.
            Match generic = Regex.Match(name, NeverTranslateClass.NeverTranslate(@"Color(\d+)"));

            if (generic.Success)
            {
                // int.Parse throws if the digits are too long for an int, and checked throws for
                // int.MaxValue. Labels count from one: Color0 becomes 1 and Color2 becomes 3.
                int index = int.Parse(generic.Groups[1].Value);
                // This label is read from Resources directly, so a replaced GetResourceString does
                // not apply to it.
                return string.Format(Resources.IDS_PropertyLabel_ColorN, checked(index + 1));
            }

            // Names not matched by either rule are shown unchanged.
            return name;
        }

        [ExcludeFromCodeCoverage]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
