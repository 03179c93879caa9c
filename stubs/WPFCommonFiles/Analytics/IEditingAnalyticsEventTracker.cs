// Stand-in for the maker's WPFCommonFiles.Analytics.IEditingAnalyticsEventTracker: usage events of editing; the editor
// hands it in. The quick properties keep it and send nothing.
namespace WPFCommonFiles.Analytics
{
    public interface IEditingAnalyticsEventTracker
    {
    }
}
