// Stand-in for the maker's WPFCommonFiles.IPropertiesPanelVisualState: whether the properties panel is open.
namespace WPFCommonFiles
{
    public interface IPropertiesPanelVisualState
    {
        bool IsPanelOpen { get; set; }
    }
}
