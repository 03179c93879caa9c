using System.Windows.Controls;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFPropertiesPanel.Helpers;
using WPFPropertiesPanel.ViewModel.VisualEffects;

namespace WPFPropertiesPanel.Example
{
    /// <summary>The visual effects, with clip speed and the hotspot.</summary>
    public partial class Host
    {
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
            var panel = Editor.PropertiesPanel;
            var history = Editor.HistoryFreezer;
            var selection = TimelineSelectionState;
            var setters = PropertySetterProvider;
            Border = new BorderViewModel(selection, panel, setters, history, ColorPickerState, EffectModifier, ThemeColorPaletteFactory, PresetableEffect);
            ChromaKey = new ChromaKeyViewModel(selection, panel, setters, history, ColorPickerState, EffectModifier, ThemeColorPaletteFactory, PresetableEffect);
            ClipSpeed = new ClipSpeedViewModel(selection, panel, Editor.ProjectRates, EffectModifier);
            ColorAdjustment = new ColorAdjustmentViewModel(selection, panel, setters, history, Editor.ProgramInfo, EffectModifier, PresetableEffect);
            ColorTint = new ColorTintViewModel(EffectModifier, selection, PresetableEffect, history, Editor.ProgramInfo, panel, setters,
                                               ThemeColorPaletteFactory, ColorPickerState, PropertyReverter);
            Colorize = new ColorizeViewModel(selection, panel, setters, history, Editor.ProgramInfo, ColorPickerState, EffectModifier,
                                             ThemeColorPaletteFactory, PresetableEffect);
            DropShadow = new DropShadowViewModel(selection, panel, setters, history, new DropShadowAngleToDirectionConverter(), ColorPickerState,
                                                 EffectModifier, ThemeColorPaletteFactory, PresetableEffect);
            Glow = new GlowViewModel(EffectModifier, selection, PresetableEffect, history, panel, setters);
            Hotspot = new HotspotViewModel(selection, panel, history, TimelineLength, Editor.ProjectRates, EffectModifier);
            MediaMatte = new MediaMatteViewModel(EffectModifier, selection, PresetableEffect, history, panel, setters);
            MotionBlur = new MotionBlurViewModel(selection, panel, setters, history, EffectModifier, PresetableEffect);
            OutlineEdges = new OutlineEdgesViewModel(EffectModifier, selection, PresetableEffect, history, panel, setters, PropertyReverter);
            RoundedCorners = new RoundedCornersViewModel(selection, panel, setters, history, EffectModifier, PresetableEffect);
            Spotlight = new SpotlightViewModel(selection, panel, setters, history, EffectModifier, PresetableEffect, ColorPickerState, ThemeColorPaletteFactory);

            // The selected clip: its effects (so a preset can be made of each), markers, length and speed.
            panel.Effects.AddRange(new[]
            {
                EffectCollections.BorderDef, EffectCollections.ChromaKeyDef, EffectCollections.ColorAdjustmentDef, EffectCollections.ColorTintDef,
                EffectCollections.ColorizeDef, EffectCollections.DropShadowDef, EffectCollections.GlowDef, EffectCollections.MediaMatteDef,
                EffectCollections.MotionBlurDef, EffectCollections.OutlineEdgesDef, EffectCollections.CornerRoundingDef, EffectCollections.SpotlightDef
            });
            panel.Markers.AddRange(new[] { new Marker { Name = "Intro", Time = 0, Id = new ObjectId(101), Uuid = "marker-intro" },
                                            new Marker { Name = "Summary", Time = 300, Id = new ObjectId(102), Uuid = "marker-summary" } });
            TimelineLength.TimelineLength = 9000;
            ClipSpeed.ClipSpeedOriginalDuration = 900;
            ClipSpeed.ClipSpeedValue = panel.ClipSpeed;
        }

        partial void AddVisualEffectViews(Panel views)
        {
            // The effects VisualEffectTemplateSelector names are shown through it by the visual tab; the others through their templates.
            foreach (var effect in new object[] { ClipSpeed, ColorTint, Glow, MediaMatte, MotionBlur, OutlineEdges, RoundedCorners, Spotlight })
            {
                views.Children.Add(new ContentControl { Content = effect });
            }
        }
    }
}
