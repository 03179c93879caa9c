// Plain stand-in of the editor's IPropertiesPanel: the annotations' part. It keeps the selected callouts' property
// values, shapes and text, changes them as the panel asks, and refreshes the panel (UpdateUI) after each change.
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Text;
using WPFCommonFiles.Annotations;
using WPFCommonFiles.DataTypes;

namespace EditorHost
{
    public partial class EditorPropertiesPanel
    {
        public bool IsReady { get; set; } = true;

        /// <summary>The callouts' property values as the editor creates them; colours by component.</summary>
        public Dictionary<(CalloutType, PropertyType), object> CalloutDefaults { get; } = new Dictionary<(CalloutType, PropertyType), object>
        {
            [(CalloutType.RemixShape17, PropertyType.PropFillColorReg)] = (byte)255, [(CalloutType.RemixShape17, PropertyType.PropFillColorGreen)] = (byte)255,
            [(CalloutType.RemixShape17, PropertyType.PropFillColorBlue)] = (byte)255, [(CalloutType.RemixShape17, PropertyType.PropFillColorAlpha)] = (byte)255,
            [(CalloutType.RemixShape17, PropertyType.PropBorderColorReg)] = (byte)0, [(CalloutType.RemixShape17, PropertyType.PropBorderColorGreen)] = (byte)0,
            [(CalloutType.RemixShape17, PropertyType.PropBorderColorBlue)] = (byte)0, [(CalloutType.RemixShape17, PropertyType.PropBorderColorAlpha)] = (byte)255,
            [(CalloutType.RemixShape17, PropertyType.RemixCalloutShapeFillOpacity)] = 1.0,
            [(CalloutType.RemixShape17, PropertyType.RemixCalloutShapeBorderOpacity)] = 1.0,
            [(CalloutType.RemixShape17, PropertyType.RemixCalloutBorderThickness)] = 2.0,
            [(CalloutType.RemixShape17, PropertyType.RemixCalloutFillStyle)] = "solid",
            [(CalloutType.RemixShape17, PropertyType.RemixCalloutBorderStyle)] = "straight",
            [(CalloutType.RemixLine, PropertyType.PropBorderColorReg)] = (byte)0, [(CalloutType.RemixLine, PropertyType.PropBorderColorGreen)] = (byte)0,
            [(CalloutType.RemixLine, PropertyType.PropBorderColorBlue)] = (byte)0, [(CalloutType.RemixLine, PropertyType.PropBorderColorAlpha)] = (byte)255,
            [(CalloutType.RemixLine, PropertyType.CalloutArrowBorderOpacity)] = 1.0,
            [(CalloutType.RemixLine, PropertyType.CalloutArrow32BorderWidth)] = 4.0,
            [(CalloutType.RemixLine, PropertyType.CalloutArrowXrayRecordedSplineShape)] = "solid",
            [(CalloutType.RemixLine, PropertyType.CalloutArrowXrayRecordedSplineLineEndLeft)] = "noends",
            [(CalloutType.RemixLine, PropertyType.CalloutArrowXrayRecordedSplineLineEndRight)] = "arrowend",
            [(CalloutType.Sketch, PropertyType.PropBorderColorReg)] = (byte)255, [(CalloutType.Sketch, PropertyType.PropBorderColorGreen)] = (byte)0,
            [(CalloutType.Sketch, PropertyType.PropBorderColorBlue)] = (byte)0, [(CalloutType.Sketch, PropertyType.PropBorderColorAlpha)] = (byte)255,
            [(CalloutType.Sketch, PropertyType.AnnotationThickness)] = 4.0,
            [(CalloutType.Sketch, PropertyType.SketchMotionDrawTime)] = 1.0,
            [(CalloutType.Sketch, PropertyType.AnnotationFlipHorizontally)] = 0.0,
            [(CalloutType.Sketch, PropertyType.AnnotationFlipVertically)] = 0.0,
            [(CalloutType.SpotlightOrPixelate, PropertyType.AnnotationSpotlightIntensity)] = 0.5,
            [(CalloutType.Keystrokes, PropertyType.CalloutKeystrokeStrokeText)] = string.Empty
        };

        /// <summary>Callout property values that differ from their defaults; a revert removes them.</summary>
        public Dictionary<(CalloutType, PropertyType), object> CalloutValues { get; } = new Dictionary<(CalloutType, PropertyType), object>();

        /// <summary>The shape each callout is created with: its file and the kind of callout.</summary>
        public Dictionary<CalloutType, (string FileName, string Type)> CalloutDefaultShapes { get; } = new Dictionary<CalloutType, (string, string)>
        {
            [CalloutType.RemixShape17] = (CalloutConverter.RemixCalloutShapeToFileMap[CalloutConverter.RemixRectangle], "remix"),
            [CalloutType.Keystrokes] = (AnnotationCollections.KeystrokeCallouts.First().FileName, AnnotationCollections.KeystrokeCallouts.First().Type)
        };

        /// <summary>Shapes changed from the one the callout was created with; a revert removes them.</summary>
        public Dictionary<CalloutType, (string FileName, string Type)> CalloutShapes { get; } = new Dictionary<CalloutType, (string, string)>();

        /// <summary>The style of the selected line ("basic", "bold", ...).</summary>
        public string RemixLineStyle { get; set; } = "basic";

        /// <summary>The longest draw time of the selected sketch motion callout, in seconds.</summary>
        public double SketchMotionDrawTimeMax { get; set; } = 5;

        public EditorCalloutText CalloutText { get; private set; } = new EditorCalloutText();

        public object CalloutValue(CalloutType calloutType, PropertyType property) =>
            CalloutValues.TryGetValue((calloutType, property), out var value) ? value : CalloutDefaults.GetValueOrDefault((calloutType, property));

        public bool IsCalloutValueChanged(CalloutType calloutType, IEnumerable<PropertyType> properties) =>
            properties.Any(property => CalloutValues.ContainsKey((calloutType, property)));

        public (string FileName, string Type) CalloutShape(CalloutType calloutType) =>
            CalloutShapes.TryGetValue(calloutType, out var shape) ? shape : CalloutDefaultShapes.GetValueOrDefault(calloutType);

        /// <summary>The properties a colour is kept in: red, green, blue, alpha.</summary>
        public static PropertyType[] ColorComponents(CalloutPropertyType property) =>
            property == CalloutPropertyType.RemixCalloutShapeFillColor
                ? new[] { PropertyType.PropFillColorReg, PropertyType.PropFillColorGreen, PropertyType.PropFillColorBlue, PropertyType.PropFillColorAlpha }
                : AnnotationComponentData.BorderColorProperties.ToArray();

        public (byte A, byte R, byte G, byte B) CalloutColor(CalloutType calloutType, CalloutPropertyType property)
        {
            var values = ColorComponents(property).Select(component => (byte)CalloutValue(calloutType, component)).ToArray();
            return (values[3], values[0], values[1], values[2]);
        }

        public void ChangeAnnotationDoubleProperty(CalloutType calloutType, PropertyType property, double value, PropertySetter propertySetter) =>
            Change(() => SetCalloutValue(calloutType, property, value), propertySetter);

        public void ChangeAnnotationColorProperty(CalloutType calloutType, CalloutPropertyType property, byte a, byte r, byte g, byte b,
                                                  PropertySetter propertySetter)
        {
            var components = ColorComponents(property);
            Change(() =>
            {
                SetCalloutValue(calloutType, components[0], r);
                SetCalloutValue(calloutType, components[1], g);
                SetCalloutValue(calloutType, components[2], b);
                SetCalloutValue(calloutType, components[3], a);
            }, propertySetter);
        }

        public void ChangeCalloutStringPropertyValue(CalloutType calloutType, PropertyType property, string value) =>
            Change(() => SetCalloutValue(calloutType, property, value));

        public void ChangeCalloutType(CalloutType calloutType, string fileName, string type) => Change(() =>
        {
            if (CalloutDefaultShapes.GetValueOrDefault(calloutType) == (fileName, type))
            {
                CalloutShapes.Remove(calloutType);
            }
            else
            {
                CalloutShapes[calloutType] = (fileName, type);
            }
        });

        public void RevertCalloutShape(CalloutType calloutType) => Change(() => CalloutShapes.Remove(calloutType));

        public void RevertCalloutSectionPropertyValues(IEnumerable<PropertyType> properties, CalloutType calloutType, PropertySetter propertySetter) =>
            RevertCallout(false, properties, propertySetter, calloutType);

        public void RevertCallout(bool revertShape, IEnumerable<PropertyType> properties, PropertySetter propertySetter, CalloutType calloutType) =>
            Change(() =>
            {
                if (revertShape)
                {
                    CalloutShapes.Remove(calloutType);
                }
                foreach (var property in properties.ToList())
                {
                    CalloutValues.Remove((calloutType, property));
                }
            }, propertySetter);

        public void ChangeAutoRotateText(bool autoRotate) => Change(() => CalloutText.AutoRotate = autoRotate);

        public void ChangeAutoResizeText(bool autoResize) => Change(() => CalloutText.AutoResize = autoResize);

        public void ChangeEnableFontLigatures(bool enable) => Change(() => CalloutText.Ligatures = enable);

        public void RevertCalloutText() => Change(() => CalloutText = new EditorCalloutText());

        public void SetSelectionFontName(string fontName) => Change(() => CalloutText.FontName = fontName);

        public void SetSelectionFontSize(int fontSize) => Change(() => CalloutText.FontSize = fontSize);

        public void SetSelectionUnderline(bool underline) => Change(() => CalloutText.Underline = underline);

        public void SetSelectionStrikethrough(bool strikethrough) => Change(() => CalloutText.Strikethrough = strikethrough);

        public void SetSelectionColor(byte a, byte r, byte g, byte b) => Change(() => CalloutText.Color = (a, r, g, b));

        public void SetSelectionHAlign(FontHorizontalAlignment alignment) => Change(() => CalloutText.HAlign = alignment);

        public void SetSelectionVAlign(FontVerticalAlignment alignment) => Change(() => CalloutText.VAlign = alignment);

        public void SetSelectionHorizontalSpace(double space) => Change(() => CalloutText.HorizontalSpace = space);

        public void SetSelectionVerticalSpace(double space) => Change(() => CalloutText.VerticalSpace = space);

        /// <summary>Sets the selected text's font style (the panel sets it through IAvailableFontStyles).</summary>
        public void SetSelectionFontStyle(TextFontStyle fontStyle) => Change(() =>
        {
            CalloutText.Bold = fontStyle == TextFontStyle.Bold || fontStyle == TextFontStyle.BoldItalic;
            CalloutText.Italic = fontStyle == TextFontStyle.Italic || fontStyle == TextFontStyle.BoldItalic;
        });

        /// <summary>A value equal to the default is no change, and can't be reverted.</summary>
        private void SetCalloutValue(CalloutType calloutType, PropertyType property, object value)
        {
            if (Equals(CalloutDefaults.GetValueOrDefault((calloutType, property)), value))
            {
                CalloutValues.Remove((calloutType, property));
            }
            else
            {
                CalloutValues[(calloutType, property)] = value;
            }
        }
    }

    /// <summary>The text of the selected callouts as the editor keeps it; a new one holds the text as created.</summary>
    public record EditorCalloutText
    {
        public string FontName { get; set; } = "Arial";
        public int FontSize { get; set; } = 16;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }
        public (byte A, byte R, byte G, byte B) Color { get; set; } = (255, 255, 255, 255);
        public FontHorizontalAlignment HAlign { get; set; } = FontHorizontalAlignment.Center;
        public FontVerticalAlignment VAlign { get; set; } = FontVerticalAlignment.Center;
        public double HorizontalSpace { get; set; }
        public double VerticalSpace { get; set; } = 1;
        public bool HasAutoRotate { get; set; } = true;
        public bool AutoRotate { get; set; }
        public bool AutoResize { get; set; } = true;
        public bool Ligatures { get; set; } = true;

        /// <summary>Whether the text differs from the text as created, leaving out the three options, which report themselves.</summary>
        public bool IsTextChanged
        {
            get
            {
                var created = new EditorCalloutText();
                return this with { AutoRotate = created.AutoRotate, AutoResize = created.AutoResize, Ligatures = created.Ligatures } != created;
            }
        }

        /// <summary>The three options as the editor reports them with the callouts: revertable where they differ from the text as created.</summary>
        public RemixCalloutEventArgs RemixCalloutArgs()
        {
            var created = new EditorCalloutText();
            return new RemixCalloutEventArgs
            {
                EnableFontLigatures = Ligatures, EnableFontLigaturesRevertable = Ligatures != created.Ligatures,
                HasAutoRotateText = HasAutoRotate, AutoRotateText = AutoRotate, IsAutoRotateRevertable = AutoRotate != created.AutoRotate,
                AutoResizeText = AutoResize, AutoResizeTextRevertable = AutoResize != created.AutoResize
            };
        }
    }
}
