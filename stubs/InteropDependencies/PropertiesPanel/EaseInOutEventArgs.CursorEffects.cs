// Stand-in for the host's EaseInOutEventArgs: the cursor effects' part.
namespace InteropDependencies.PropertiesPanel
{
    public partial class EaseInOutEventArgs
    {
        public double CursorHighlightEaseIn { get; set; }
        public double CursorHighlightEaseOut { get; set; }
        public double CursorMagnifyEaseIn { get; set; }
        public double CursorMagnifyEaseOut { get; set; }
        public double CursorSpotlightEaseIn { get; set; }
        public double CursorSpotlightEaseOut { get; set; }
    }
}
