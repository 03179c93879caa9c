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

        /// <summary>
        /// Trims the URL a person typed and puts "http://" before a host name typed without a protocol
        /// ("www.example.com"); text that is no host name yet (no dot, or white space in it) stays as it is.
        /// </summary>
        public static void FixUpHotspotURL(ref string url)
        {
            url = url?.Trim() ?? string.Empty;
            if (!HasHotspotProtocol(url) && url.Contains(".") && !url.Any(char.IsWhiteSpace))
            {
                url = "http://" + url;
            }
        }

        /// <summary>Whether the URL starts with a protocol, such as "https://" or "mailto:".</summary>
        public static bool HasHotspotProtocol(string url) =>
            Regex.IsMatch(url ?? string.Empty, "^[A-Za-z][A-Za-z0-9+.-]*:");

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

    public static partial class EffectTypeHelper
    {
        public static void FixUpHotspotURL(ref string url) => EffectHelper.FixUpHotspotURL(ref url);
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

namespace SharedManagedTypes
{
    /// <summary>Timeline units, frames, and minutes, seconds and frames at a frame rate.</summary>
    public static class TimeHelper
    {
        public static long TimeUnitsToFrame(long timeUnits, long durationPerFrame) => durationPerFrame == 0 ? 0 : timeUnits / durationPerFrame;

        public static long FrameToTimeUnits(long frames, long durationPerFrame) => frames * durationPerFrame;

        public static int GetMinutesOnly(double frameRate, long frames) => (int)(frames / FramesPerSecond(frameRate) / 60);

        public static int GetSecondsOnly(double frameRate, long frames) => (int)(frames / FramesPerSecond(frameRate) % 60);

        public static int GetFramesOnly(double frameRate, long frames) => (int)(frames % FramesPerSecond(frameRate));

        public static long CalculateMediaDurationFramesFromParts(double frameRate, int minutes, int seconds, int frames) =>
            ((long)minutes * 60 + seconds) * FramesPerSecond(frameRate) + frames;

        private static long FramesPerSecond(double frameRate) => Math.Max(1, (long)Math.Round(frameRate));
    }
}
