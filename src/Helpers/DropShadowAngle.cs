using WPFCommonControls;

namespace WPFPropertiesPanel.DataTypes
{
    /// <summary>
    /// A compass direction of the drop shadow with its angle in degrees.
    /// </summary>
    public class DropShadowAngle
    {
        public Direction Direction { get; set; }
        public double Angle { get; set; }
    }
}
