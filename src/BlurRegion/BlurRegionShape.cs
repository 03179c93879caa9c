namespace WPFPropertiesPanel.BlurRegion
{
    /// <summary>
    /// An entry of the blur region's shape list.
    /// </summary>
    public class BlurRegionShape
    {
        public BlurRegionShape(Shapes shape)
        {
            Shape = shape;
        }

        public Shapes Shape { get; }
    }
}
