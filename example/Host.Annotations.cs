using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Interop.UICore.Annotations;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using Theming.PickerControl;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Fonts;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFPropertiesPanel.ViewModel.Text;

namespace WPFPropertiesPanel.Example
{
    /// <summary>The annotations, callouts and text: remix shapes, arrows and lines, sketch motion, spotlight or pixelate,
    /// keystroke callouts and callout text.</summary>
    public partial class Host
    {
        public ThemePickerFactory ThemePickerFactory { get; } = new ThemePickerFactory();
        public RemixShapeViewModel RemixShape { get; private set; }
        public RemixArrowAndLineViewModel RemixArrowAndLine { get; private set; }
        public SketchMotionViewModel SketchMotion { get; private set; }
        public SpotlightOrPixelateViewModel SpotlightOrPixelate { get; private set; }
        public KeystrokeCalloutsViewModel KeystrokeCallouts { get; private set; }
        public TextViewModel Text { get; private set; }
        public CalloutTextViewModel CalloutText { get; private set; }

        partial void CreateAnnotations()
        {
            var panel = Editor.PropertiesPanel;
            var history = Editor.HistoryFreezer;
            // The font families the editor offers: those of this machine.
            Editor.Fonts.SetFonts(System.Windows.Media.Fonts.SystemFontFamilies.Select(family => family.Source).OrderBy(name => name));
            RemixShape = new RemixShapeViewModel(panel, PropertySetterProvider, ThemePickerFactory, ThemeColorPaletteFactory, history,
                                                 ColorPickerState, CalloutSelectionState, TimelineSelectionState, PresetableAnnotation);
            RemixArrowAndLine = new RemixArrowAndLineViewModel(panel, PropertySetterProvider, ThemePickerFactory, ThemeColorPaletteFactory, history,
                                                               ColorPickerState, CalloutSelectionState, TimelineSelectionState, PresetableAnnotation);
            SketchMotion = new SketchMotionViewModel(panel, PropertySetterProvider, history, ColorPickerState, ThemeColorPaletteFactory,
                                                     PresetableAnnotation, CalloutSelectionState);
            SpotlightOrPixelate = new SpotlightOrPixelateViewModel(panel, PropertySetterProvider, PresetableAnnotation, CalloutSelectionState, history);
            KeystrokeCallouts = new KeystrokeCalloutsViewModel(panel, PropertyReverter, PresetableAnnotation, CalloutSelectionState);
            Text = new TextViewModel(panel, Editor.FontStyles, ColorPickerState, history, ThemeColorPaletteFactory, Editor.Fonts,
                                     new FontFamilyCollectionExtender());
            Text.Initialize();
            CalloutText = new CalloutTextViewModel(TimelineSelectionState, panel, history, HeaderTitle, CalloutSelectionState, ThemePickerFactory,
                                                   ThemeColorPaletteFactory, PresetableAnnotation, Text);

            // The selected callouts as the editor first shows them.
            panel.UIUpdating = true;
            UpdateAnnotations(new UpdateUIEventArgs());
            panel.UIUpdating = false;
        }

        partial void UpdateAnnotations(UpdateUIEventArgs args)
        {
            var panel = Editor.PropertiesPanel;
            double Value(CalloutType callout, PropertyType property) => (double)panel.CalloutValue(callout, property);
            double Percent(CalloutType callout, PropertyType property) => Math.Round(Value(callout, property) * 100, 6);
            string StringOf(CalloutType callout, PropertyType property) => (string)panel.CalloutValue(callout, property);
            bool Changed(CalloutType callout, params PropertyType[] properties) => panel.IsCalloutValueChanged(callout, properties);
            Color ColorOf((byte A, byte R, byte G, byte B) color) => Color.FromArgb(color.A, color.R, color.G, color.B);
            Color CalloutColor(CalloutType callout, CalloutPropertyType property) => ColorOf(panel.CalloutColor(callout, property));
            bool ColorChanged(CalloutType callout, CalloutPropertyType property) => Changed(callout, EditorHost.EditorPropertiesPanel.ColorComponents(property));

            const CalloutType shape = CalloutType.RemixShape17;
            RemixShape.UpdateRemixShapeSectionProperties(new RemixShapeEventArgs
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
            });

            const CalloutType line = CalloutType.RemixLine;
            RemixArrowAndLine.UpdateRemixLineSectionProperties(new RemixLineEventArgs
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
            });

            const CalloutType sketch = CalloutType.Sketch;
            SketchMotion.UpdateSketchMotionCalloutSectionProperties(new SketchMotionCalloutEventArgs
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
            });

            SpotlightOrPixelate.UpdateProperties(new SpotlightOrPixelateEventArgs
            {
                Intensity = Percent(CalloutType.SpotlightOrPixelate, PropertyType.AnnotationSpotlightIntensity),
                IsIntensityRevertable = Changed(CalloutType.SpotlightOrPixelate, PropertyType.AnnotationSpotlightIntensity)
            });

            KeystrokeCallouts.UpdateKeystrokeCalloutSectionProperties(new KeystrokeCalloutEventArgs
            {
                KeyStyle = CalloutConverter.FilenametoKeystyleMap[panel.CalloutShape(CalloutType.Keystrokes).FileName],
                Key = StringOf(CalloutType.Keystrokes, PropertyType.CalloutKeystrokeStrokeText),
                IsShapeRevertable = panel.CalloutShapes.ContainsKey(CalloutType.Keystrokes),
                IsKeyRevertable = Changed(CalloutType.Keystrokes, PropertyType.CalloutKeystrokeStrokeText)
            });

            var text = panel.CalloutText;
            var created = new EditorHost.EditorCalloutText();
            CalloutText.UpdateTextProperties(new TextUpdateEventArgs
            {
                IsBold = text.Bold, IsItalic = text.Italic, IsUnderline = text.Underline, IsStrikethrough = text.Strikethrough,
                HAlign = text.HAlign, VAlign = text.VAlign, HorizontalSpace = text.HorizontalSpace, VerticalSpace = text.VerticalSpace,
                ShowHorizontalSpace = true, ShowVerticalSpace = true, FontFamily = text.FontName, FontSize = text.FontSize,
                FontColor = ColorOf(text.Color), IsRevertable = text.IsTextChanged
            });
            CalloutText.UpdateAutoRotateAndResizeProperties(new RemixCalloutEventArgs
            {
                EnableFontLigatures = text.Ligatures, EnableFontLigaturesRevertable = text.Ligatures != created.Ligatures,
                HasAutoRotateText = text.HasAutoRotate, AutoRotateText = text.AutoRotate, IsAutoRotateRevertable = text.AutoRotate != created.AutoRotate,
                AutoResizeText = text.AutoResize, AutoResizeTextRevertable = text.AutoResize != created.AutoResize
            });
        }

        partial void AddAnnotationViews(Panel views)
        {
            // The text section's sliders take the theme's input colour.
            if (!Application.Current.Resources.Contains("InputPrimaryColor"))
            {
                Application.Current.Resources["InputPrimaryColor"] = Colors.SteelBlue;
            }
            views.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/WPFPropertiesPanel;component/ViewModel/Annotations/AnnotationTemplates.xaml")
            });
            foreach (var annotation in new object[] { RemixShape, RemixArrowAndLine, SketchMotion, SpotlightOrPixelate, KeystrokeCallouts, CalloutText })
            {
                views.Children.Add(new ContentControl { Content = annotation });
            }
        }
    }
}
