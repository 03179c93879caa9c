// Stand-in for the maker's WPFCommonFiles helpers that the panel calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles.Helpers
{
    public static class EffectHelper
    {
        /// <summary>An effect's blending range properties, in the order channel, shadow start, shadow end, highlight start, highlight end.</summary>
        public static IEnumerable<PropertyType> GetBlendingRangeParameters(string effectModelName)
        {
            return new[] { "Channel", "ShadowStart", "ShadowEnd", "HighlightStart", "HighlightEnd" }
                .Select(part => Enum.Parse<PropertyType>(effectModelName + "BlendingRange" + part));
        }

        /// <summary>The property of an effect's intensity, which its blending range pointers follow.</summary>
        public static PropertyType GetBlendingRangeIntensityPropertyType(string effectModelName)
        {
            switch (effectModelName)
            {
                case "LutEffect":
                    return PropertyType.LutIntensity;
                case "Colorize":
                    return PropertyType.ColorizeIntensity;
                case "Tonal":
                    return PropertyType.TintIntensity;
                default:
                    return PropertyType.Intensity;
            }
        }
    }

    public static class CalloutUINameProvider
    {
        public static string GetCalloutUIName(CalloutType calloutType) => DisplayName.FromIdentifier(calloutType.ToString());
    }

    internal static class DisplayName
    {
        /// <summary>Splits an identifier into words: "ColorAdjustment" gives "Color Adjustment".</summary>
        public static string FromIdentifier(string identifier) =>
            Regex.Replace(identifier ?? string.Empty, "(?<=[a-z])(?=[A-Z0-9])", " ");
    }
}

namespace WPFCommonFiles.Effects
{
    public static class EffectDisplayNameFinder
    {
        public static string FromModelName(string modelName) => WPFCommonFiles.Helpers.DisplayName.FromIdentifier(modelName);
    }
}

namespace WPFCommonFiles.ValidationRules
{
    public class ErrorMessageContainer
    {
        public string ErrorMessage { get; set; }
    }

    /// <summary>Refuses text holding a character that a file name may not hold.</summary>
    public class ContainsValidFilenameCharsValidationRule : ValidationRule
    {
        public ErrorMessageContainer ErrorMessage { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var text = value as string ?? string.Empty;
            return text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0
                ? ValidationResult.ValidResult
                : new ValidationResult(false, ErrorMessage?.ErrorMessage);
        }
    }
}
