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

        partial void CreateCursorEffects()
        {
            var panel = Editor.PropertiesPanel;
            var history = Editor.HistoryFreezer;
            var selection = TimelineSelectionState;
            var setters = PropertySetterProvider;
            var palettes = ThemeColorPaletteFactory;
            CursorHighlight = new CursorHighlightViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            CursorMagnify = new CursorMagnifyViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            CursorSpotlight = new CursorSpotlightViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            LeftClickRings = new LeftClickRingsViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            LeftClickRipple = new LeftClickRippleViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            LeftClickScope = new LeftClickScopeViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            LeftClickSound = new LeftClickSoundViewModel(panel, setters, Editor.ProgramInfo, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            LeftClickTarget = new LeftClickTargetViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            LeftClickWarp = new LeftClickWarpViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            RightClickRings = new RightClickRingsViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            RightClickRipple = new RightClickRippleViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            RightClickScope = new RightClickScopeViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            RightClickSound = new RightClickSoundViewModel(panel, setters, Editor.ProgramInfo, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            RightClickTarget = new RightClickTargetViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);
            RightClickWarp = new RightClickWarpViewModel(panel, setters, EffectModifier, selection, palettes, ColorPickerState, history, PresetableEffect);

            // The selected media carries every cursor and click effect; the click sounds play the mouse click, as the editor
            // reports a sound effect with its sound.
            panel.Effects.AddRange(new[]
            {
                EffectCollections.CursorHighlightDef, EffectCollections.CursorMagnifyDef, EffectCollections.CursorSpotlightDef,
                EffectCollections.LeftClickRingsDef, EffectCollections.LeftClickRippleDef, EffectCollections.LeftClickScopeDef,
                EffectCollections.LeftClickSoundDef, EffectCollections.LeftClickTargetDef, EffectCollections.LeftClickWarpDef,
                EffectCollections.RightClickRingsDef, EffectCollections.RightClickRippleDef, EffectCollections.RightClickScopeDef,
                EffectCollections.RightClickSoundDef, EffectCollections.RightClickTargetDef, EffectCollections.RightClickWarpDef
            });
            LeftClickSound.FileName = RightClickSound.FileName = new ClickSound(ClickSoundType.MouseClick).FileName;
        }
    }
}
