// Stand-in for the maker's WPFCommonFiles.BlendMode: the blend modes a list offers, with separators between groups.
namespace WPFCommonFiles.BlendMode
{
    public enum Modes
    {
        Over, Add, ColorDodge, Darken, Lighten, MaxTransparency, MinTransparency, Multiply,
        Hue, Saturation, Color, Brightness, Preserve, Difference, Exclussion, HardLight, Overlay,
        In, Out, Atop, Xor, HSLAlpha, HSLCreate, HSLAdd, HSLKill
    }

    /// <summary>An entry of the blend mode list: a mode or a separator.</summary>
    public interface IBlendMode
    {
    }

    public class BlendMode : IBlendMode
    {
        public BlendMode(Modes mode)
        {
            Mode = mode;
        }

        public Modes Mode { get; }

        public string DisplayName => WPFCommonFiles.Helpers.DisplayName.FromIdentifier(Mode.ToString());
    }

    public class Separator : IBlendMode
    {
    }
}
