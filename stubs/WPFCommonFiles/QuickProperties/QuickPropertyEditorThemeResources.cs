// Stand-in for the maker's WPFCommonFiles.QuickProperties: which theme resource a value of a quick property follows, as the
// quick property editor shows it, and the name of each kind of quick property.
using System.Collections.Generic;
using InteropDependencies.QuickProperties;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.QuickProperties
{
    /// <summary>One value of a quick property (its tag, e.g. "fill") and the theme resource it follows, if any.</summary>
    public class QuickPropertyEditorThemeResourcesViewModel : ViewModelBase
    {
        public QuickPropertyEditorThemeResourcesViewModel(IReadOnlyDictionary<string, string> availableResources, string resourceTag,
                                                          string mappedResourceTag)
        {
            AvailableResources = availableResources;
            ResourceTag = resourceTag;
            MappedResourceTag = mappedResourceTag;
        }

        public string ResourceTag { get; }
        /// <summary>The theme's resources of this kind, by tag, with their names.</summary>
        public IReadOnlyDictionary<string, string> AvailableResources { get; }
        public string MappedResourceTag { get; }
        public string MappedResourceLabel =>
            MappedResourceTag != null && AvailableResources.TryGetValue(MappedResourceTag, out var label) ? label : null;
    }

    public interface IQuickPropertyEditorThemeResourcesViewModelFactory
    {
        QuickPropertyEditorThemeResourcesViewModel Create(IReadOnlyDictionary<string, string> tagToUserLabels, string resourceTag,
                                                          IDictionary<string, string> themeMappings);
    }

    public class QuickPropertyEditorThemeResourcesViewModelFactory : IQuickPropertyEditorThemeResourcesViewModelFactory
    {
        public QuickPropertyEditorThemeResourcesViewModel Create(IReadOnlyDictionary<string, string> tagToUserLabels, string resourceTag,
                                                                 IDictionary<string, string> themeMappings) =>
            new QuickPropertyEditorThemeResourcesViewModel(tagToUserLabels, resourceTag,
                                                           themeMappings != null && themeMappings.TryGetValue(resourceTag, out var mapped) ? mapped : null);
    }

    public static class DefaultQuickPropertyNamesProvider
    {
        public static IReadOnlyDictionary<QuickPropertyType, string> DefaultNames { get; } = new Dictionary<QuickPropertyType, string>
        {
            [QuickPropertyType.Text] = "Text",
            [QuickPropertyType.Callout] = "Shape",
            [QuickPropertyType.Arrow] = "Arrow",
            [QuickPropertyType.Visual] = "Media",
            [QuickPropertyType.Audio] = "Audio"
        };
    }
}
