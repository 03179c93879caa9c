// Plain stand-in of the editor's usage events: the editing events the quick properties are handed.
using WPFCommonFiles.Analytics;

namespace EditorHost
{
    public partial class EditorAnalytics : IEditingAnalyticsEventTracker
    {
    }
}
