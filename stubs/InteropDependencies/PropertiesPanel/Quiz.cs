// Stand-in for the host's quiz types (InteropDependencies.PropertiesPanel) that the quiz sections name.
namespace InteropDependencies.PropertiesPanel
{
    /// <summary>What the player does after showing the feedback of an answer.</summary>
    public enum FeedbackActionType
    {
        Continue,
        GoToUrl,
        JumpToMarker,
        JumpToTime
    }
}
