// Stand-in for the maker's WPFCommonFiles.BlendingRange: channels, range presets and the pointers of a blending range.
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles.BlendingRange
{
    public enum Channel
    {
        Nothing,
        Red,
        Green,
        Blue
    }

    public enum Range
    {
        Normal,
        Wide,
        Balanced,
        Narrow
    }

    /// <summary>An entry of the preset list: a preset or a separator.</summary>
    public interface IBlendingRangePreset
    {
    }

    /// <summary>
    /// A channel with a range of brightness: shadow start and end, highlight start and end, from 0 to 1. Normal
    /// takes the whole range; the others fade in and out over narrower ones.
    /// </summary>
    public class BlendingRangePreset : IBlendingRangePreset
    {
        public BlendingRangePreset(Channel channel, Range range)
        {
            Channel = channel;
            Range = range;
            switch (range)
            {
                case Range.Wide:
                    (ShadowStart, ShadowEnd, HighlightStart, HighlightEnd) = (0.0, 0.1, 0.9, 1.0);
                    break;
                case Range.Balanced:
                    (ShadowStart, ShadowEnd, HighlightStart, HighlightEnd) = (0.1, 0.3, 0.7, 0.9);
                    break;
                case Range.Narrow:
                    (ShadowStart, ShadowEnd, HighlightStart, HighlightEnd) = (0.3, 0.45, 0.55, 0.7);
                    break;
                default:
                    (ShadowStart, ShadowEnd, HighlightStart, HighlightEnd) = (0.0, 0.0, 1.0, 1.0);
                    break;
            }
        }

        public Channel Channel { get; }
        public Range Range { get; }
        public double ShadowStart { get; }
        public double ShadowEnd { get; }
        public double HighlightStart { get; }
        public double HighlightEnd { get; }
        public string DisplayName => Channel == Channel.Nothing ? Range.ToString() : Range + " " + Channel;
    }

    public class Separator : IBlendingRangePreset
    {
    }

    public class BlendingRangeChannel
    {
        public BlendingRangeChannel(Channel channel)
        {
            Channel = channel;
        }

        public Channel Channel { get; }
    }

    /// <summary>One of the four pointers of a blending range, in percent.</summary>
    public interface IBlendingRangePointer
    {
        double Brightness { get; set; }
        double Intensity { get; set; }
        PropertyType BrightnessPropertyType { get; }
        bool CanChangeIntensity { get; }
        IBlendingRangePointer NextPointer { get; set; }
        IBlendingRangePointer BuddyPointer { get; set; }
    }
}
