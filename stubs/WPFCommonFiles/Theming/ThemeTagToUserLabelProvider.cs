// Stand-in for the maker's WPFCommonFiles.Theming.ThemeTagToUserLabelProvider: the resources of a theme, by tag, with the
// name a person sees for each.
using System.Collections.Generic;

namespace WPFCommonFiles.Theming
{
    public static class ThemeTagToUserLabelProvider
    {
        public static IReadOnlyDictionary<string, string> ThemeColorResourceTagToUserLabels { get; } = new Dictionary<string, string>
        {
            ["foreground-1"] = "Foreground 1",
            ["background-1"] = "Background 1",
            ["accent-1"] = "Accent 1",
            ["accent-2"] = "Accent 2"
        };

        public static IReadOnlyDictionary<string, string> ThemeFontResourceTagToUserLabels { get; } = new Dictionary<string, string>
        {
            ["font-1"] = "Font 1",
            ["font-2"] = "Font 2"
        };

        public static IReadOnlyDictionary<string, string> ThemeLogoResourceTagToUserLabels { get; } = new Dictionary<string, string>
        {
            ["logo-1"] = "Logo 1"
        };
    }
}
