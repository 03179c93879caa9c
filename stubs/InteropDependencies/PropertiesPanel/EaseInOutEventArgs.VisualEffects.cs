// Stand-in for the host's EaseInOutEventArgs: the visual effects' part.
namespace InteropDependencies.PropertiesPanel
{
    public partial class EaseInOutEventArgs
    {
        public double ColorAdjustmentEaseIn { get; set; }
        public double ColorAdjustmentEaseOut { get; set; }
        public double ColorTintEaseIn { get; set; }
        public double ColorTintEaseOut { get; set; }
        public double ColorizeEaseIn { get; set; }
        public double ColorizeEaseOut { get; set; }
        public double DropShadowEaseIn { get; set; }
        public double DropShadowEaseOut { get; set; }
        public bool DropShadowEaseInRevertable { get; set; }
        public bool DropShadowEaseOutRevertable { get; set; }
        public double GlowEaseIn { get; set; }
        public double GlowEaseOut { get; set; }
        public double MediaMatteEaseIn { get; set; }
        public double MediaMatteEaseOut { get; set; }
        public double OutlineEaseIn { get; set; }
        public double OutlineEaseOut { get; set; }
        public double SpotlightEaseIn { get; set; }
        public double SpotlightEaseOut { get; set; }
    }
}
