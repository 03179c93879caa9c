// Stand-in for the maker's WPFCommonControls: plain WPF controls in their place.
using System.Windows.Controls;

namespace WPFCommonControls
{
    public class CustomTabControl : TabControl
    {
    }
}
