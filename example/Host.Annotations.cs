/*
 * Builds the annotation and callout-text view models and places the callout views in the panel
 * host. CreateAnnotations hands the same editor panel, history freezer, colour-picker state,
 * palette factory and selection states to each view model, and wraps a freshly initialized
 * TextViewModel inside CalloutText. AddAnnotationViews then adds one ContentControl per callout
 * kind, each shown through ShownWhen on a CalloutSelectionState flag. It reads the properties when
 * it runs, so it must follow CreateAnnotations; otherwise every control would get null content.
 */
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
        /// <summary>
        /// Created once with the host and passed to RemixShape, RemixArrowAndLine and CalloutText,
        /// so all three use the same factory instance.
        /// </summary>
        public ThemePickerFactory ThemePickerFactory { get; } = new ThemePickerFactory();
        public RemixShapeViewModel RemixShape { get; private set; }
        public RemixArrowAndLineViewModel RemixArrowAndLine { get; private set; }
        public SketchMotionViewModel SketchMotion { get; private set; }
        public SpotlightOrPixelateViewModel SpotlightOrPixelate { get; private set; }
        public KeystrokeCalloutsViewModel KeystrokeCallouts { get; private set; }
        public CalloutTextViewModel CalloutText { get; private set; }

        partial void CreateAnnotations()
        {
            var panel = Editor.PropertiesPanel;
            var history = Editor.HistoryFreezer;
            // The font families the editor offers: those of this machine.
            Editor.Fonts.SetFonts(System.Windows.Media.Fonts.SystemFontFamilies.Select(family => family.Source).OrderBy(name => name));
            // RemixShape and RemixArrowAndLine take the same nine arguments in the same order;
            // SketchMotion below takes a different subset in a different order, so check each
            // constructor before reordering.
            RemixShape = new RemixShapeViewModel(panel, PropertySetterProvider, ThemePickerFactory, ThemeColorPaletteFactory, history,
                                                 ColorPickerState, CalloutSelectionState, TimelineSelectionState, PresetableAnnotation);
            RemixArrowAndLine = new RemixArrowAndLineViewModel(panel, PropertySetterProvider, ThemePickerFactory, ThemeColorPaletteFactory, history,
                                                               ColorPickerState, CalloutSelectionState, TimelineSelectionState, PresetableAnnotation);
            SketchMotion = new SketchMotionViewModel(panel, PropertySetterProvider, history, ColorPickerState, ThemeColorPaletteFactory,
                                                     PresetableAnnotation, CalloutSelectionState);
            SpotlightOrPixelate = new SpotlightOrPixelateViewModel(panel, PropertySetterProvider, PresetableAnnotation, CalloutSelectionState, history);
            // KeystrokeCallouts gets the PropertyReverter and no history freezer, unlike the other
            // annotation models here.
            KeystrokeCallouts = new KeystrokeCalloutsViewModel(panel, PropertyReverter, PresetableAnnotation, CalloutSelectionState);
            var text = new TextViewModel(panel, Editor.FontStyles, ColorPickerState, history, ThemeColorPaletteFactory, Editor.Fonts,
                                         new FontFamilyCollectionExtender());
            // The text model is initialized before CalloutText receives it, and it is kept only
            // inside CalloutText, not as a host property.
            text.Initialize();
            CalloutText = new CalloutTextViewModel(TimelineSelectionState, panel, history, HeaderTitle, CalloutSelectionState, ThemePickerFactory,
                                                   ThemeColorPaletteFactory, PresetableAnnotation, text);
        }

        partial void AddAnnotationViews(Panel views)
        {
            // The text section's sliders take the theme's input colour.
            if (!Application.Current.Resources.Contains("InputPrimaryColor"))
            {
                // Set only when absent, so a colour the theme already supplies stays. The write
                // goes to application-wide resources, so every consumer of this key sees it.
                Application.Current.Resources["InputPrimaryColor"] = Colors.SteelBlue;
            }
            // Each kind of callout shows while the selection holds one; the callout text goes to the text tab.
            foreach (var (annotation, kind) in new (object, string)[] { (RemixShape, "HasRemixShapeCallout"), (RemixArrowAndLine, "HasRemixLineCallout"),
                                                                       (SketchMotion, "HasSketchMotionCallout"), (SpotlightOrPixelate, "HasSpotlightOrPixelateCallout"),
                                                                       (KeystrokeCallouts, "HasKeystrokeCallout") })
            {
                // The binding path joins the prefix and the flag, e.g. "CalloutSelectionState." +
                // "HasRemixShapeCallout". The five views are added in array order.
                views.Children.Add(ShownWhen(new ContentControl { Content = annotation }, "CalloutSelectionState." + kind));
            }
        }
    }
}
