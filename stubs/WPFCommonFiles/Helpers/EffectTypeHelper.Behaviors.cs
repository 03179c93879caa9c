// Stand-in for the maker's WPFCommonFiles.Helpers.EffectTypeHelper: the behaviors' display names and style types.
using System;
using System.Globalization;
using InteropDependencies.Effects;

namespace WPFCommonFiles.Helpers
{
    public static partial class EffectTypeHelper
    {
        /// <summary>"slideIn" or "slide-in" gives "Slide In".</summary>
        public static string BehaviorNameModelStringToDisplayString(this string modelName) => ToDisplayString(modelName);

        public static string BehaviorParameterModelStringToDisplayString(string parameterName) => ToDisplayString(parameterName);

        /// <summary>A style's model name ("fade", "none") to its type; an unknown name gives Mixed.</summary>
        public static BehaviorStyleType BehaviorStyleModelStringToStyleType(string styleModelName) =>
            Enum.TryParse(styleModelName, true, out BehaviorStyleType styleType) && Enum.IsDefined(styleType) ? styleType : BehaviorStyleType.Mixed;

        public static string BehaviorStyleTypeToModelString(BehaviorStyleType styleType) => styleType.ToString().ToLowerInvariant();

        private static string ToDisplayString(string modelName) =>
            CultureInfo.InvariantCulture.TextInfo.ToTitleCase(DisplayName.FromIdentifier((modelName ?? string.Empty).Replace('-', ' ').Replace('_', ' ')));
    }
}
