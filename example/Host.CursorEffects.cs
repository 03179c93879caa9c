/*
 * Builds the fifteen cursor and click effect view models and gives the selected media one effect
 * of each kind with its own values. Every view model is constructed from the same panel, setter
 * provider, effect modifier, timeline selection, palette factory, colour-picker state, history
 * freezer and presetable effect; the two sound models also take Editor.ProgramInfo.
 * CreateCursorPath passes all fifteen properties into CursorSectionViewModel, so
 * CreateCursorEffects must run first. The AddEffect calls come after the view models and use one
 * effect definition per model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFPropertiesPanel.ViewModel.CursorEffects;

namespace WPFPropertiesPanel.Example
{
    /// <summary>The cursor effects (highlight, magnify, spotlight) and the left- and right-click effects.</summary>
    public partial class Host
    {
        /// <summary>
        /// Each of these properties is assigned once in CreateCursorEffects and is null until then.
        /// </summary>
        public CursorHighlightViewModel CursorHighlight { get; private set; }
        public CursorMagnifyViewModel CursorMagnify { get; private set; }
        public CursorSpotlightViewModel CursorSpotlight { get; private set; }
        public LeftClickRingsViewModel LeftClickRings { get; private set; }
        public LeftClickRippleViewModel LeftClickRipple { get; private set; }
        public LeftClickScopeViewModel LeftClickScope { get; private set; }
        public LeftClickSoundViewModel LeftClickSound { get; private set; }
        public LeftClickTargetViewModel LeftClickTarget { get; private set; }
        public LeftClickWarpViewModel LeftClickWarp { get; private set; }
        public RightClickRingsViewModel RightClickRings { get; private set; }
        public RightClickRippleViewModel RightClickRipple { get; private set; }
        public RightClickScopeViewModel RightClickScope { get; private set; }
        public RightClickSoundViewModel RightClickSound { get; private set; }
        public RightClickTargetViewModel RightClickTarget { get; private set; }
        public RightClickWarpViewModel RightClickWarp { get; private set; }

        /// <summary>
        /// Must have run before CreateCursorPath, which hands every model built here to the cursor
        /// section.
        /// </summary>
        partial void CreateCursorEffects()
        {
            // Short local names for the dependencies shared by all fifteen constructors below.
            var panel = Editor.PropertiesPanel;
            var history = Editor.HistoryFreezer;
            var selection = TimelineSelectionState;
            var setters = PropertySetterProvider;
            var palettes = ThemeColorPaletteFactory;
            // Argument order for the non-sound models: panel, setters, EffectModifier, selection,
            // palettes, ColorPickerState, history, PresetableEffect.
            CursorHighlight = new CursorHighlightViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            CursorMagnify = new CursorMagnifyViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            CursorSpotlight = new CursorSpotlightViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            LeftClickRings = new LeftClickRingsViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            LeftClickRipple = new LeftClickRippleViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            LeftClickScope = new LeftClickScopeViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            // The sound models insert Editor.ProgramInfo as the third argument, between setters
            // and EffectModifier; the rest of the order is unchanged.
            LeftClickSound = new LeftClickSoundViewModel(panel, setters, Editor.ProgramInfo, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            LeftClickTarget = new LeftClickTargetViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            LeftClickWarp = new LeftClickWarpViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            RightClickRings = new RightClickRingsViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            RightClickRipple = new RightClickRippleViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            RightClickScope = new RightClickScopeViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            // Same shape as LeftClickSound, with ProgramInfo again in third place.
            RightClickSound = new RightClickSoundViewModel(panel, setters, Editor.ProgramInfo, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            RightClickTarget = new RightClickTargetViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            RightClickWarp = new RightClickWarpViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);

            // The selected media carries every cursor and click effect, with the media's own value of each of their properties
            // (colours as channels 0..1, percentages as fractions; an order of 100 shows the effect after the click, 25 before).
            // The click sounds play the mouse click, as the editor reports a sound effect with its sound.
            var mouseClick = new ClickSound(ClickSoundType.MouseClick).FileName;
            // The highlight colour is R 1, G 1, B 0, which is yellow, at opacity 0.5, size 50 and
            // softness 0.5.
            panel.AddEffect(EffectCollections.CursorHighlightDef, (PropertyType.CursorHighlightRed, 1.0), (PropertyType.CursorHighlightGreen, 1.0),
                            (PropertyType.CursorHighlightBlue, 0.0), (PropertyType.CursorHighlightOpacity, 0.5), (PropertyType.CursorHighlightSize, 50.0),
                            (PropertyType.CursorHighlightSoftness, 0.5));
            // Magnify has no colour pairs: size 100, zoom 2.0, no shadow and softness 0.2.
            panel.AddEffect(EffectCollections.CursorMagnifyDef, (PropertyType.CursorMagnifySize, 100.0), (PropertyType.CursorMagnifyZoom, 2.0),
                            (PropertyType.CursorMagnifyShadow, 0.0), (PropertyType.CursorMagnifySoftness, 0.2));
            // The spotlight colour is black (all channels 0) at opacity 0.5; saturation 1.0 and
            // blur 0.0 complete its eight pairs.
            panel.AddEffect(EffectCollections.CursorSpotlightDef, (PropertyType.CursorSpotlightRed, 0.0), (PropertyType.CursorSpotlightGreen, 0.0),
                            (PropertyType.CursorSpotlightBlue, 0.0), (PropertyType.CursorSpotlightOpacity, 0.5), (PropertyType.CursorSpotlightSize, 100.0),
                            (PropertyType.CursorSpotlightSoftness, 0.5), (PropertyType.CursorSpotlightSaturation, 1.0), (PropertyType.CursorSpotlightBlur, 0.0));
            // The last pair of each click effect sets 100, but its PropertyType differs from
            // effect to effect (RingB here; RippleB, ShowBefore, RightClickTargetZOrder and others
            // below). A new click effect must use its own effect's PropertyType rather than copy
            // one of these.
            panel.AddEffect(EffectCollections.LeftClickRingsDef, (PropertyType.LeftClickRingsRed, 1.0), (PropertyType.LeftClickRingsGreen, 0.0),
                            (PropertyType.LeftClickRingsBlue, 0.0), (PropertyType.LeftClickRingsOpacity, 1.0), (PropertyType.LeftClickRingsSize, 50.0),
                            (PropertyType.LeftClickRingsWidth, 5.0), (PropertyType.LeftClickRingsDuration, 0.5), (PropertyType.RingB, 100.0));
            // Ripple carries no colour, only size, intensity and duration before its trailing 100
            // pair.
            panel.AddEffect(EffectCollections.LeftClickRippleDef, (PropertyType.LeftClickRippleSize, 50.0), (PropertyType.LeftClickRippleIntensity, 0.5),
                            (PropertyType.LeftClickRippleDuration, 0.5), (PropertyType.RippleB, 100.0));
            // The scope is white, with every channel at 1.0, and fully opaque.
            panel.AddEffect(EffectCollections.LeftClickScopeDef, (PropertyType.LeftClickScopeRed, 1.0), (PropertyType.LeftClickScopeGreen, 1.0),
                            (PropertyType.LeftClickScopeBlue, 1.0), (PropertyType.LeftClickScopeOpacity, 1.0), (PropertyType.LeftClickScopeSize, 50.0),
                            (PropertyType.LeftClickScopeDuration, 0.5), (PropertyType.LeftClickIndicatorBeforeAfter, 100.0));
            // Both sound effects store the same mouseClick file name from ClickSound, each at
            // volume 1.0.
            panel.AddEffect(EffectCollections.LeftClickSoundDef, (PropertyType.LeftClickSoundResource, mouseClick), (PropertyType.LeftClickSoundVolume, 1.0));
            // The target uses size 1.0 rather than the 50 of rings and ripple, with 3 rings and a
            // red colour (1, 0, 0).
            panel.AddEffect(EffectCollections.LeftClickTargetDef, (PropertyType.LeftClickTargetRed, 1.0), (PropertyType.LeftClickTargetGreen, 0.0),
                            (PropertyType.LeftClickTargetBlue, 0.0), (PropertyType.LeftClickTargetOpacity, 1.0), (PropertyType.LeftClickTargetSize, 1.0),
                            (PropertyType.LeftClickTargetRings, 3.0), (PropertyType.LeftClickTargetDuration, 0.5), (PropertyType.LeftClickTargetShowBefore, 100.0));
            // Warp, like the target, has size 1.0 and no colour.
            panel.AddEffect(EffectCollections.LeftClickWarpDef, (PropertyType.LeftClickWarpSize, 1.0), (PropertyType.LeftClickWarpIntensity, 0.5),
                            (PropertyType.LeftClickWarpDuration, 0.5), (PropertyType.LeftClickWarpShowBefore, 100.0));
            // The right-click rings mirror the left-click ones, with blue (0, 0, 1) in place of
            // red.
            panel.AddEffect(EffectCollections.RightClickRingsDef, (PropertyType.RightClickRingsRed, 0.0), (PropertyType.RightClickRingsGreen, 0.0),
                            (PropertyType.RightClickRingsBlue, 1.0), (PropertyType.RightClickRingsOpacity, 1.0), (PropertyType.RightClickRingsSize, 50.0),
                            (PropertyType.RightClickRingsWidth, 5.0), (PropertyType.RightClickRingsDuration, 0.5), (PropertyType.RightClickRingsShowBeforeFrameNumber, 100.0));
            // Same values as the left-click ripple, under the right-click PropertyTypes.
            panel.AddEffect(EffectCollections.RightClickRippleDef, (PropertyType.RightClickRippleSize, 50.0), (PropertyType.RightClickRippleIntensity, 0.5),
                            (PropertyType.RightClickRippleDuration, 0.5), (PropertyType.RightClickRippleShowBeforeFrameNumber, 100.0));
            // A white scope like the left-click one; its trailing pair uses the PropertyType named
            // ShowBefore.
            panel.AddEffect(EffectCollections.RightClickScopeDef, (PropertyType.RightClickScopeRed, 1.0), (PropertyType.RightClickScopeGreen, 1.0),
                            (PropertyType.RightClickScopeBlue, 1.0), (PropertyType.RightClickScopeOpacity, 1.0), (PropertyType.RightClickScopeSize, 50.0),
                            (PropertyType.RightClickScopeDuration, 0.5), (PropertyType.ShowBefore, 100.0));
            // Reuses the mouseClick file name computed once above.
            panel.AddEffect(EffectCollections.RightClickSoundDef, (PropertyType.RightClickSoundResource, mouseClick), (PropertyType.RightClickSoundVolume, 1.0));
            // A blue target, the counterpart of the red left-click target, with its trailing 100
            // under RightClickTargetZOrder.
            panel.AddEffect(EffectCollections.RightClickTargetDef, (PropertyType.RightClickTargetRed, 0.0), (PropertyType.RightClickTargetGreen, 0.0),
                            (PropertyType.RightClickTargetBlue, 1.0), (PropertyType.RightClickTargetOpacity, 1.0), (PropertyType.RightClickTargetSize, 1.0),
                            (PropertyType.RightClickTargetRings, 3.0), (PropertyType.RightClickTargetDuration, 0.5), (PropertyType.RightClickTargetZOrder, 100.0));
            // The last of the fifteen effects; its trailing pair uses RightClickWarpZOrder.
            panel.AddEffect(EffectCollections.RightClickWarpDef, (PropertyType.RightClickWarpSize, 1.0), (PropertyType.RightClickWarpIntensity, 0.5),
                            (PropertyType.RightClickWarpDuration, 0.5), (PropertyType.RightClickWarpZOrder, 100.0));
        }
    }
}
