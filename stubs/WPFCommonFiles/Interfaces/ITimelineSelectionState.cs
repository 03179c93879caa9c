// Stand-in for the maker's WPFCommonFiles.Interfaces.ITimelineSelectionState: what the panel reads of the timeline selection.
namespace WPFCommonFiles.Interfaces
{
    public partial interface ITimelineSelectionState
    {
        bool Multiselect { get; }
        bool AnnotationSelected { get; }
        bool AudioMediaSelected { get; }
        bool VisualMediaSelected { get; }
        bool PlaceholderMediaSelected { get; }
        bool MediaWithQuickPropertiesSelected { get; }
        bool CursorPathEffectOnlySelected { get; }
        bool TextOnlyCalloutSelected { get; }
        int NumEffectsWithName(string effectModelName);
        int NumBehaviorsWithName(string behaviorModelName);
    }
}
