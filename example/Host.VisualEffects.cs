/*
 * Creates the fourteen visual-effect view models, each handed the same editor panel, history,
 * selection and setter services. It then seeds the editor's properties panel with one of each
 * effect, plus clip speed and hotspot, along with the clip's own property values, two markers, the
 * timeline length and the clip's speed. The view models exist before the effects are added.
 * JoinPanel later passes them, in a fixed order, into the panel's
 * PropertiesPanelVisualEffectsViewModel. AddVisualEffectViews shows whatever sections that view
 * model lists as visible.
 */
using System.Windows.Controls;
using System;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFPropertiesPanel.Helpers;
using WPFPropertiesPanel.ViewModel.VisualEffects;

namespace WPFPropertiesPanel.Example
{
    /// <summary>The visual effects, with clip speed and the hotspot.</summary>
    public partial class Host
    {
        /// <summary>
        /// Set only in CreateVisualEffects, and read by JoinPanel when it builds VisualEffects; if
        /// JoinPanel ran first, it would receive nulls.
        /// </summary>
        public BorderViewModel Border { get; private set; }
        public ChromaKeyViewModel ChromaKey { get; private set; }
        public ClipSpeedViewModel ClipSpeed { get; private set; }
        public ColorAdjustmentViewModel ColorAdjustment { get; private set; }
        public ColorTintViewModel ColorTint { get; private set; }
        public ColorizeViewModel Colorize { get; private set; }
        public DropShadowViewModel DropShadow { get; private set; }
        public GlowViewModel Glow { get; private set; }
        public HotspotViewModel Hotspot { get; private set; }
        public MediaMatteViewModel MediaMatte { get; private set; }
        public MotionBlurViewModel MotionBlur { get; private set; }
        public OutlineEdgesViewModel OutlineEdges { get; private set; }
        public RoundedCornersViewModel RoundedCorners { get; private set; }
        public SpotlightViewModel Spotlight { get; private set; }

        partial void CreateVisualEffects()
        {
            // These locals name the shared services once, so every view model below gets the same
            // instances.
            var panel = Editor.PropertiesPanel;
            var history = Editor.HistoryFreezer;
            var selection = TimelineSelectionState;
            var setters = PropertySetterProvider;
            // Constructor argument orders differ between the view models: ColorTint, Glow,
            // MediaMatte and OutlineEdges take EffectModifier first. Each call must follow its own
            // constructor's order.
            Border = new BorderViewModel(selection, panel, setters, history, ColorPickerState, EffectModifier, ThemeColorPaletteFactory, PresetableEffect);
            ChromaKey = new ChromaKeyViewModel(selection, panel, setters, history, ColorPickerState, EffectModifier, ThemeColorPaletteFactory, PresetableEffect);
            // Clip speed gets no property setters or history here; it works from the project rates
            // and the effect modifier.
            ClipSpeed = new ClipSpeedViewModel(selection, panel, Editor.ProjectRates, EffectModifier);
            ColorAdjustment = new ColorAdjustmentViewModel(selection, panel, setters, history, Editor.ProgramInfo, EffectModifier, PresetableEffect);
            ColorTint = new ColorTintViewModel(EffectModifier, selection, PresetableEffect, history, Editor.ProgramInfo, panel, setters,
                                               ThemeColorPaletteFactory, ColorPickerState, PropertyReverter);
            Colorize = new ColorizeViewModel(selection, panel, setters, history, Editor.ProgramInfo, ColorPickerState, EffectModifier,
                                             ThemeColorPaletteFactory, PresetableEffect);
            DropShadow = new DropShadowViewModel(selection, panel, setters, history, new DropShadowAngleToDirectionConverter(), ColorPickerState,
                                                 EffectModifier, ThemeColorPaletteFactory, PresetableEffect);
            Glow = new GlowViewModel(EffectModifier, selection, PresetableEffect, history, panel, setters);
            // Hotspot gets the TimelineLength object, whose length is set further down, after
            // every view model exists.
            Hotspot = new HotspotViewModel(selection, panel, history, TimelineLength, Editor.ProjectRates, EffectModifier);
            MediaMatte = new MediaMatteViewModel(EffectModifier, selection, PresetableEffect, history, panel, setters);
            MotionBlur = new MotionBlurViewModel(selection, panel, setters, history, EffectModifier, PresetableEffect);
            OutlineEdges = new OutlineEdgesViewModel(EffectModifier, selection, PresetableEffect, history, panel, setters, PropertyReverter);
            RoundedCorners = new RoundedCornersViewModel(selection, panel, setters, history, EffectModifier, PresetableEffect);
            Spotlight = new SpotlightViewModel(selection, panel, setters, history, EffectModifier, PresetableEffect, ColorPickerState, ThemeColorPaletteFactory);

            // The selected clip: its effects with the clip's own value of each of their properties (the colours as channels
            // 0..1, percentages as fractions, angles in radians), markers, length and speed.
            panel.AddEffect(EffectCollections.ClipSpeedDef);
            // Clip speed and hotspot are added with no property values of their own.
            panel.AddEffect(EffectCollections.HotSpotDef);
            // An opaque black border: channels 0, 0, 0, alpha 1, thickness 4.
            panel.AddEffect(EffectCollections.BorderDef, (PropertyType.BorderColorR, 0.0), (PropertyType.BorderColorG, 0.0), (PropertyType.BorderColorB, 0.0),
                            (PropertyType.BorderColorA, 1.0), (PropertyType.BorderThickness, 4.0));
            // Keys out green (0, 1, 0, alpha 1) with tolerance and softness at 0.1; invert at 0.0
            // leaves it off.
            panel.AddEffect(EffectCollections.ChromaKeyDef, (PropertyType.ChromaKeyUniformColorRed, 0.0), (PropertyType.ChromaKeyUniformColorGreen, 1.0),
                            (PropertyType.ChromaKeyUniformColorBlue, 0.0), (PropertyType.ChromaKeyUniformColorAlpha, 1.0), (PropertyType.ChromaKeyAlphaTolerance, 0.1),
                            (PropertyType.ChromaKeyAlphaSoftness, 0.1), (PropertyType.ChromaKeyHueRotation, 0.0), (PropertyType.ChromaKeyDefringe, 0.0),
                            (PropertyType.ChromaKeyInvert, 0.0));
            // Color adjustment, tint and colorize pass their values through BlendingRange, each
            // with its own name, before they reach the panel.
            panel.AddEffect(EffectCollections.ColorAdjustmentDef, BlendingRange("ColorAdjustment", (PropertyType.ColorAdjustmentBrightness, 0.0),
                            (PropertyType.ColorAdjustmentContrast, 1.0), (PropertyType.ColorAdjustmentSaturation, 1.0)));
            panel.AddEffect(EffectCollections.ColorTintDef, BlendingRange("Tonal", (PropertyType.TintColorL1, 1.0), (PropertyType.TintColorL2, 1.0),
                            (PropertyType.TintColorL3, 1.0), (PropertyType.TintColorL4, 1.0), (PropertyType.TintColorD1, 0.0), (PropertyType.TintColorD2, 0.0),
                            (PropertyType.TintColorD3, 0.0), (PropertyType.TintColorD4, 1.0), (PropertyType.TintDesaturate, 0.0), (PropertyType.TintIntensity, 1.0)));
            panel.AddEffect(EffectCollections.ColorizeDef, BlendingRange("Colorize", (PropertyType.ColorizeR, 1.0), (PropertyType.ColorizeG, 0.0),
                            (PropertyType.ColorizeB, 0.0), (PropertyType.ColorizeAlpha, 1.0), (PropertyType.ColorizeIntensity, 0.5)));
            // The shadow angle is π/4 ≈ 0.785 radians, which is 45°, and its opacity of 0.5 stands
            // for 50%.
            panel.AddEffect(EffectCollections.DropShadowDef, (PropertyType.DropShadowColorRed, 0.0), (PropertyType.DropShadowColorGreen, 0.0),
                            (PropertyType.DropShadowColorBlue, 0.0), (PropertyType.DropShadowColorAlpha, 1.0), (PropertyType.DropShadowOffset, 10.0),
                            (PropertyType.DropShadowAngle, Math.PI / 4), (PropertyType.DropShadowOpacity, 0.5), (PropertyType.DropShadowBlur, 5.0));
            panel.AddEffect(EffectCollections.GlowDef, (PropertyType.GlowIntensity, 0.5), (PropertyType.GlowRadius, 10.0));
            // The matte mode goes in as the enum's int value, like the numeric values around it.
            panel.AddEffect(EffectCollections.MediaMatteDef, (PropertyType.MatteIntensity, 1.0), (PropertyType.MatteMode, (int)MatteModes.MatteAlpha));
            panel.AddEffect(EffectCollections.MotionBlurDef, (PropertyType.MotionBlurIntensity, 0.5));
            panel.AddEffect(EffectCollections.OutlineEdgesDef, (PropertyType.OutLineIntensity, 0.5), (PropertyType.OutlineDesaturation, 0.0));
            // All four corner values are 1.0, with a radius of 10.
            panel.AddEffect(EffectCollections.CornerRoundingDef, (PropertyType.CornerRoundingTopLeft, 1.0), (PropertyType.CornerRoundingTopRight, 1.0),
                            (PropertyType.CornerRoundingBottomLeft, 1.0), (PropertyType.CornerRoundingBottomRight, 1.0), (PropertyType.CornerRoundingRadius, 10.0));
            panel.AddEffect(EffectCollections.SpotlightDef, (PropertyType.SpotlightColor_R, 0.0), (PropertyType.SpotlightColor_G, 0.0),
                            (PropertyType.SpotlightColor_B, 0.0), (PropertyType.SpotlightColor_A, 1.0), (PropertyType.SpotlightOpacity, 0.5),
                            (PropertyType.SpotlightFocus, 0.5), (PropertyType.SpotlightBrightness, 0.5));
            // Marker ids 101 and 102 stay clear of the ids that the panel's add-marker button
            // gives (200 plus the marker count).
            panel.Markers.AddRange(new[] { new Marker { Name = "Intro", Time = 0, Id = new ObjectId(101), Uuid = "marker-intro" },
                                            new Marker { Name = "Summary", Time = 300, Id = new ObjectId(102), Uuid = "marker-summary" } });
            // The timeline is 9000 long and the clip's original duration is 900, a tenth of it, in
            // the same units.
            TimelineLength.TimelineLength = 9000;
            ClipSpeed.ClipSpeedOriginalDuration = 900;
            // Read after ClipSpeedDef has been added, so it takes whatever speed the panel holds
            // at this point.
            ClipSpeed.ClipSpeedValue = panel.ClipSpeed;
        }

        partial void AddVisualEffectViews(Panel views)
        {
            // The effects VisualEffectTemplateSelector names are shown through it by the visual tab; the other sections (the
            // effect modules among them) while their effect is in the selection.
            var sections = new ItemsControl();
            // The path resolves against the Host as DataContext, through the VisualEffects view
            // model that JoinPanel assigns.
            sections.SetBinding(ItemsControl.ItemsSourceProperty, "VisualEffects.VisibleEffects");
            views.Children.Add(sections);
        }
    }
}
