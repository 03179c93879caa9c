// Stand-in for the maker's WPFCommonControls: plain WPF controls in their place.
using System.Windows.Controls;

namespace WPFCommonControls
{
    public class CustomTabControl : TabControl
    {
    }

    /// <summary>The nine cells of a direction picker; MiddleMiddle is the centre.</summary>
    public enum Direction
    {
        Unknown,
        TopLeft, Top, TopRight,
        MiddleLeft, MiddleMiddle, Right,
        BottomLeft, Bottom, BottomRight,
        Left
    }
}
