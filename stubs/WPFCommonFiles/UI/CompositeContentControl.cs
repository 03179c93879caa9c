// Stand-in for the maker's WPFCommonFiles.UI.CompositeContentControl: a content control whose style picks the view of its
// content.
using System.Windows.Controls;

namespace WPFCommonFiles.UI
{
    public class CompositeContentControl : ContentControl
    {
    }
}
