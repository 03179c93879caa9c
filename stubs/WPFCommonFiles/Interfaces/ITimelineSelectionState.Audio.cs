// Stand-in for the maker's WPFCommonFiles.Interfaces.ITimelineSelectionState: the selected transition.
namespace WPFCommonFiles.Interfaces
{
    public partial interface ITimelineSelectionState
    {
        /// <summary>Name of the selected transition; setting it changes the transition in the editor.</summary>
        string TransitionName { get; set; }
    }
}
