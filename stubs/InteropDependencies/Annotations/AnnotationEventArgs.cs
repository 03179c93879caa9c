// Stand-in for the host's annotation types: the colour properties of a callout, the keystroke callout styles and the
// event arguments with which the editor tells the panel the state of the selected callouts. Opacities, intensity and
// the like come in percent; shapes, styles and line ends as the editor's strings.
using System.Windows.Media;
using InteropDependencies.Text;

namespace InteropDependencies.Annotations
{
    /// <summary>A colour of a callout; the editor splits it into its component properties.</summary>
    public enum CalloutPropertyType
    {
        BorderColor,
        RemixCalloutShapeFillColor,
        RemixCalloutShapeBorderColor
    }

    public enum KeystrokeStyle
    {
        None,
        Light,
        Dark
    }

    public class RemixShapeEventArgs
    {
        /// <summary>The shape's file name.</summary>
        public string Shape { get; set; }
        public string FillStyle { get; set; }
        public Color FillColor { get; set; }
        public bool FillColorIsIndeterminate { get; set; }
        public double FillOpacity { get; set; }
        public string BorderStyle { get; set; }
        public Color BorderColor { get; set; }
        public bool BorderColorIsIndeterminate { get; set; }
        public double BorderOpacity { get; set; }
        public double BorderThickness { get; set; }
        public bool IsShapeRevertable { get; set; }
        public bool FillRevertable { get; set; }
        public bool IsFillOpacityRevertable { get; set; }
        public bool IsBorderRevertable { get; set; }
        public bool IsBorderThicknessRevertable { get; set; }
        public bool IsBorderOpacityRevertable { get; set; }
    }

    public class RemixLineEventArgs
    {
        /// <summary>The line's style ("basic", "bold", ...), which decides the stroke styles and ends it offers.</summary>
        public string Style { get; set; }
        public Color BorderColor { get; set; }
        public bool BorderColorIsIndeterminate { get; set; }
        public double BorderOpacity { get; set; }
        public double BorderThickness { get; set; }
        public string BorderStyle { get; set; }
        /// <summary>The left end.</summary>
        public string AnchorStyle { get; set; }
        /// <summary>The right end.</summary>
        public string TailStyle { get; set; }
        public bool BorderOpacityIsRevertable { get; set; }
        public bool BorderColorIsRevertable { get; set; }
        public bool BorderThicknessIsRevertable { get; set; }
        public bool LineStyleIsRevertable { get; set; }
    }

    /// <summary>The text options of the selected callouts; null where they differ.</summary>
    public class RemixCalloutEventArgs
    {
        public bool? EnableFontLigatures { get; set; }
        public bool EnableFontLigaturesRevertable { get; set; }
        public bool HasAutoRotateText { get; set; }
        public bool? AutoRotateText { get; set; }
        public bool IsAutoRotateRevertable { get; set; }
        public bool? AutoResizeText { get; set; }
        public bool AutoResizeTextRevertable { get; set; }
    }

    public class SpotlightOrPixelateEventArgs
    {
        public double Intensity { get; set; }
        public bool IsIntensityRevertable { get; set; }
    }

    public class KeystrokeCalloutEventArgs
    {
        public KeystrokeStyle KeyStyle { get; set; }
        public string Key { get; set; }
        public bool IsShapeRevertable { get; set; }
        public bool IsKeyRevertable { get; set; }
    }

    public class TextUpdateEventArgs
    {
        public bool TextStyleIsIndeterminate { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsUnderline { get; set; }
        public bool IsStrikethrough { get; set; }
        public FontHorizontalAlignment HAlign { get; set; }
        public FontVerticalAlignment VAlign { get; set; }
        public double HorizontalSpace { get; set; }
        public double VerticalSpace { get; set; }
        public bool ShowHorizontalSpace { get; set; }
        public bool ShowVerticalSpace { get; set; }
        /// <summary>The English family name.</summary>
        public string FontFamily { get; set; }
        public int FontSize { get; set; }
        public Color FontColor { get; set; }
        public bool FontColorIsIndeterminate { get; set; }
        public bool IsRevertable { get; set; }
    }
}

namespace Interop.UICore.Annotations
{
    public class SketchMotionCalloutEventArgs
    {
        public Color BorderColor { get; set; }
        public bool BorderColorIsIndeterminate { get; set; }
        public double SketchMotionThickness { get; set; }
        /// <summary>Null where the selected callouts differ.</summary>
        public bool? FlipX { get; set; }
        public bool? FlipY { get; set; }
        /// <summary>In seconds.</summary>
        public double DrawTime { get; set; }
        public double DrawTimeSliderMax { get; set; }
        public bool BorderRevertable { get; set; }
        public bool SketchMotionThicknessRevertable { get; set; }
        public bool DrawTimeRevertable { get; set; }
        public bool FlipXRevertable { get; set; }
        public bool FlipYRevertable { get; set; }
    }
}
