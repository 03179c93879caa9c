// Stand-in for the host's EaseInOutEventArgs: ease in and ease out, in seconds, of each effect on the selection.
namespace InteropDependencies.PropertiesPanel
{
    public partial class EaseInOutEventArgs
    {
        public double BlendModeEaseIn { get; set; }
        public double BlendModeEaseOut { get; set; }
        public double BlurRegionEaseIn { get; set; }
        public double BlurRegionEaseOut { get; set; }
        public double FreezeRegionEaseIn { get; set; }
        public double FreezeRegionEaseOut { get; set; }
    }
}
