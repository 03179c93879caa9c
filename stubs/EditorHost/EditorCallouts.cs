// Plain stand-in of the editor's callout arguments: the selected callouts' state, as the editor hands it to the panel
// with UpdateUI. These groups carry WPF colours, so they are built only for a selection that holds callouts.
using System;
using System.Linq;
using System.Windows.Media;
using Interop.UICore.Annotations;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;

namespace EditorHost
{
    public static class EditorCallouts
    {
        /// <summary>Adds the group of each kind of callout the selection holds, and the text of a callout with text.</summary>
        public static void AddCalloutArgs(UpdateUIEventArgs args, EditorPropertiesPanel panel, bool shapeCallout, bool arrow, bool text, bool otherCallouts)
        {
            double Value(CalloutType callout, PropertyType property) => (double)panel.CalloutValue(callout, property);
            double Percent(CalloutType callout, PropertyType property) => Math.Round(Value(callout, property) * 100, 6);
            string StringOf(CalloutType callout, PropertyType property) => (string)panel.CalloutValue(callout, property);
            bool Changed(CalloutType callout, params PropertyType[] properties) => panel.IsCalloutValueChanged(callout, properties);
            Color ColorOf((byte A, byte R, byte G, byte B) color) => Color.FromArgb(color.A, color.R, color.G, color.B);
            Color CalloutColor(CalloutType callout, CalloutPropertyType property) => ColorOf(panel.CalloutColor(callout, property));
            bool ColorChanged(CalloutType callout, CalloutPropertyType property) => Changed(callout, EditorPropertiesPanel.ColorComponents(property));

            var annotationArgs = args.AnnotationArgs = new AnnotationEventArgs();
            const CalloutType shape = CalloutType.RemixShape17;
            if (shapeCallout)
            {
                annotationArgs.RemixShapeArgs = new RemixShapeEventArgs
                {
                    Shape = panel.CalloutShape(shape).FileName,
                    FillStyle = StringOf(shape, PropertyType.RemixCalloutFillStyle),
                    FillColor = CalloutColor(shape, CalloutPropertyType.RemixCalloutShapeFillColor),
                    FillOpacity = Percent(shape, PropertyType.RemixCalloutShapeFillOpacity),
                    BorderStyle = StringOf(shape, PropertyType.RemixCalloutBorderStyle),
                    BorderColor = CalloutColor(shape, CalloutPropertyType.RemixCalloutShapeBorderColor),
                    BorderOpacity = Percent(shape, PropertyType.RemixCalloutShapeBorderOpacity),
                    BorderThickness = Value(shape, PropertyType.RemixCalloutBorderThickness),
                    IsShapeRevertable = panel.CalloutShapes.ContainsKey(shape),
                    FillRevertable = ColorChanged(shape, CalloutPropertyType.RemixCalloutShapeFillColor),
                    IsFillOpacityRevertable = Changed(shape, PropertyType.RemixCalloutShapeFillOpacity),
                    IsBorderRevertable = ColorChanged(shape, CalloutPropertyType.RemixCalloutShapeBorderColor),
                    IsBorderThicknessRevertable = Changed(shape, PropertyType.RemixCalloutBorderThickness),
                    IsBorderOpacityRevertable = Changed(shape, PropertyType.RemixCalloutShapeBorderOpacity)
                };
            }

            const CalloutType line = CalloutType.RemixLine;
            if (arrow)
            {
                annotationArgs.RemixLineArgs = new RemixLineEventArgs
                {
                    Style = panel.RemixLineStyle,
                    BorderColor = CalloutColor(line, CalloutPropertyType.BorderColor),
                    BorderOpacity = Percent(line, PropertyType.CalloutArrowBorderOpacity),
                    BorderThickness = Value(line, PropertyType.CalloutArrow32BorderWidth),
                    BorderStyle = StringOf(line, PropertyType.CalloutArrowXrayRecordedSplineShape),
                    AnchorStyle = StringOf(line, PropertyType.CalloutArrowXrayRecordedSplineLineEndLeft),
                    TailStyle = StringOf(line, PropertyType.CalloutArrowXrayRecordedSplineLineEndRight),
                    BorderOpacityIsRevertable = Changed(line, PropertyType.CalloutArrowBorderOpacity),
                    BorderColorIsRevertable = ColorChanged(line, CalloutPropertyType.BorderColor),
                    BorderThicknessIsRevertable = Changed(line, PropertyType.CalloutArrow32BorderWidth),
                    LineStyleIsRevertable = Changed(line, RemixLineData.StylePropertyTypes.ToArray())
                };
            }

            if (otherCallouts)
            {
                const CalloutType sketch = CalloutType.Sketch;
                annotationArgs.SketchMotionArgs = new SketchMotionCalloutEventArgs
                {
                    BorderColor = CalloutColor(sketch, CalloutPropertyType.BorderColor),
                    SketchMotionThickness = Value(sketch, PropertyType.AnnotationThickness),
                    FlipX = Value(sketch, PropertyType.AnnotationFlipHorizontally) == 1,
                    FlipY = Value(sketch, PropertyType.AnnotationFlipVertically) == 1,
                    DrawTime = Value(sketch, PropertyType.SketchMotionDrawTime),
                    DrawTimeSliderMax = panel.SketchMotionDrawTimeMax,
                    BorderRevertable = ColorChanged(sketch, CalloutPropertyType.BorderColor),
                    SketchMotionThicknessRevertable = Changed(sketch, PropertyType.AnnotationThickness),
                    DrawTimeRevertable = Changed(sketch, PropertyType.SketchMotionDrawTime),
                    FlipXRevertable = Changed(sketch, PropertyType.AnnotationFlipHorizontally),
                    FlipYRevertable = Changed(sketch, PropertyType.AnnotationFlipVertically)
                };

                annotationArgs.SpotlightOrPixelateArgs = new SpotlightOrPixelateEventArgs
                {
                    Intensity = Percent(CalloutType.SpotlightOrPixelate, PropertyType.AnnotationSpotlightIntensity),
                    IsIntensityRevertable = Changed(CalloutType.SpotlightOrPixelate, PropertyType.AnnotationSpotlightIntensity)
                };

                annotationArgs.KeystrokeArgs = new KeystrokeCalloutEventArgs
                {
                    KeyStyle = CalloutConverter.FilenametoKeystyleMap[panel.CalloutShape(CalloutType.Keystrokes).FileName],
                    Key = StringOf(CalloutType.Keystrokes, PropertyType.CalloutKeystrokeStrokeText),
                    IsShapeRevertable = panel.CalloutShapes.ContainsKey(CalloutType.Keystrokes),
                    IsKeyRevertable = Changed(CalloutType.Keystrokes, PropertyType.CalloutKeystrokeStrokeText)
                };
            }

            if (shapeCallout || text)
            {
                var calloutText = panel.CalloutText;
                args.TextUpdateArgs = new TextUpdateEventArgs
                {
                    IsBold = calloutText.Bold, IsItalic = calloutText.Italic, IsUnderline = calloutText.Underline, IsStrikethrough = calloutText.Strikethrough,
                    HAlign = calloutText.HAlign, VAlign = calloutText.VAlign, HorizontalSpace = calloutText.HorizontalSpace,
                    VerticalSpace = calloutText.VerticalSpace, ShowHorizontalSpace = true, ShowVerticalSpace = true,
                    FontFamily = calloutText.FontName, FontSize = calloutText.FontSize, FontColor = ColorOf(calloutText.Color),
                    IsRevertable = calloutText.IsTextChanged
                };
                annotationArgs.RemixCalloutArgs = calloutText.RemixCalloutArgs();
            }
        }
    }
}
