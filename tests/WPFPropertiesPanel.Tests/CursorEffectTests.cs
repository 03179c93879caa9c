using System;
using System.IO;
using System.Linq;
using EditorHost;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Prism.Events;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFPropertiesPanel.ViewModel.CursorEffects;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>The cursor and click effects that load without WPF (no colour), as the example creates them with the editor stand-in.</summary>
    public class CursorEffectTests
    {
        private readonly Editor _editor = new Editor();
        private readonly TimelineSelectionState _selection;
        private readonly GetPropertySetterProvider _setters;
        private readonly Effects.EffectModifier _modifier;

        public CursorEffectTests()
        {
            _selection = new TimelineSelectionState(new CalloutSelectionStateViewModel(), Panel, new EventAggregator());
            _setters = new GetPropertySetterProvider(_editor.EditAllAnimations);
            _modifier = new Effects.EffectModifier(Panel);
        }

        private EditorPropertiesPanel Panel => _editor.PropertiesPanel;

        private CursorMagnifyViewModel Magnify() => new CursorMagnifyViewModel(Panel, _setters, _modifier, _selection, new ThemeColorPaletteFactory(),
                                                                              new ColorPickerStateViewModel(), _editor.HistoryFreezer, new PresetStandIn());

        private LeftClickSoundViewModel LeftSound() => new LeftClickSoundViewModel(Panel, _setters, _editor.ProgramInfo, _modifier, _selection, new ThemeColorPaletteFactory(),
                                                                                  new ColorPickerStateViewModel(), _editor.HistoryFreezer, new PresetStandIn());

        private RightClickSoundViewModel RightSound() => new RightClickSoundViewModel(Panel, _setters, _editor.ProgramInfo, _modifier, _selection, new ThemeColorPaletteFactory(),
                                                                                     new ColorPickerStateViewModel(), _editor.HistoryFreezer, new PresetStandIn());

        [Fact]
        public void CursorAndClickEffectSettingsReachTheEditor()
        {
            var magnify = Magnify();
            magnify.Size = 40;
            magnify.Zoom = 2;
            magnify.Shadow = 30;
            magnify.Softness = 50;
            Assert.Equal(new object[] { 40.0, 2.0, 30.0, 0.5 },
                         new[] { PropertyType.CursorMagnifySize, PropertyType.CursorMagnifyZoom, PropertyType.CursorMagnifyShadow, PropertyType.CursorMagnifySoftness }
                             .Select(p => Panel.Values[p]));

            var warp = new RightClickWarpViewModel(Panel, _setters, _modifier, _selection, new ThemeColorPaletteFactory(), new ColorPickerStateViewModel(),
                                                   _editor.HistoryFreezer, new PresetStandIn());
            warp.Intensity = 0.3;
            warp.ShouldShowBefore = true;
            Assert.Equal(0.3, Panel.Values[PropertyType.RightClickWarpIntensity]);
            Assert.Equal(25.0, Panel.Values[PropertyType.RightClickWarpZOrder]);
            warp.ShouldShowBefore = false;
            Assert.Equal(100.0, Panel.Values[PropertyType.RightClickWarpZOrder]);
            warp.ShouldShowBefore = null;
            Assert.Equal(100.0, Panel.Values[PropertyType.RightClickWarpZOrder]);
        }

        [Fact]
        public void EaseInAndOutGoUnderTheEffectNameAndRevertToZero()
        {
            var magnify = Magnify();
            magnify.EaseIn = 1.5;
            magnify.EaseOut = 2;
            Assert.Equal(1.5, Panel.EaseIn["CursorMagnify"]);
            Assert.Equal(2.0, Panel.EaseOut["CursorMagnify"]);
            Assert.True(magnify.IsEaseInRevertable);

            magnify.RevertEaseInCommand.Execute(null);
            Assert.Equal(0.0, Panel.EaseIn["CursorMagnify"]);
            Assert.Equal(1.5, magnify.EaseIn);
            magnify.UpdateEaseInOutProperties(new EaseInOutEventArgs { CursorMagnifyEaseIn = Panel.EaseIn["CursorMagnify"], CursorMagnifyEaseOut = 2 });
            Assert.False(magnify.IsEaseInRevertable);
            Assert.True(magnify.IsEaseOutRevertable);
        }

        [Fact]
        public void TheCursorHighlightShowsAndItsEaseComesBackUnderTheNameItsViewModelWrites()
        {
            // CursorHighlightViewModel holds a Color and cannot load here: it writes its ease under "CursorHilight" (read).
            var joined = new JoinedPanel();
            var panel = joined.Editor.PropertiesPanel;
            panel.Effects.Add(EffectCollections.CursorHighlightDef);
            EaseInOutEventArgs ease = null;
            panel.UpdateUI += (sender, e) => ease = e.EaseInOutArgs;
            panel.ChangeEffectEaseIn("CursorHilight", 1.5);
            joined.Editor.Selection.Select(EditorHost.SelectionKind.VideoClip);
            Assert.Equal(new[] { EffectType.CursorHighlight }, joined.Panel.ListEffectsOnSelectedMedia);
            Assert.Equal(1.5, ease.CursorHighlightEaseIn);
        }

        [Fact]
        public void RevertOneSettingThenTheWholeEffect()
        {
            var magnify = Magnify();
            magnify.Size = 40;
            magnify.Zoom = 2;
            magnify.EaseIn = 1;
            magnify.UpdateRevertableProperties(Panel.Values.Keys.ToList());
            Assert.True(magnify.IsSizeRevertable);
            Assert.False(magnify.IsShadowRevertable);

            magnify.RevertSizeCommand.Execute(null);
            Assert.Equal(new[] { PropertyType.CursorMagnifyZoom }, Panel.Values.Keys);
            magnify.UpdateRevertableProperties(Panel.Values.Keys.ToList());
            Assert.False(magnify.IsSizeRevertable);
            Assert.True(magnify.IsZoomRevertable);

            magnify.RevertAllCommand.Execute(null);
            Assert.Empty(Panel.Values);
            Assert.Equal(1.0, Panel.EaseIn["CursorMagnify"]);
        }

        [Fact]
        public void ChooseAClickSoundItsVolumeAndPreviewIt()
        {
            var sound = LeftSound();
            Assert.Equal(new[] { "Click Mouse", "Click Laptop" }, sound.ClickSounds.Select(s => s.DisplayName));
            sound.FileName = sound.ClickSounds.Last().FileName;
            sound.Volume = 75;
            Assert.Equal("laptop_click_single.wav", Panel.Values[PropertyType.ClickSoundFilePath]);
            Assert.Equal(0.75, Panel.Values[PropertyType.ClickSoundVolume]);
            Assert.Equal(new[] { FreezeType.TextboxChangedProperties }, _editor.HistoryFreezer.UndoSteps);

            sound.PreviewCommand.Execute(null);
            Assert.Equal((Path.Combine(_editor.ProgramInfo.SoundFXFolder, "laptop_click_single.wav"), 0.75), Panel.ClickSoundPreviews.Single());
        }

        [Fact]
        public void LeftAndRightClickSoundsKeepTheirOwnVolumes()
        {
            var left = LeftSound();
            var right = RightSound();
            left.Volume = 75;
            right.Volume = 50;
            right.FileName = "mouse_click_single.wav";
            left.UpdateRevertableProperties(Panel.Values.Keys.ToList());
            Assert.Equal(0.75, Panel.Values[PropertyType.ClickSoundVolume]);
            Assert.Equal(0.5, Panel.Values[PropertyType.RightClickSoundVolume]);
            Assert.False(left.IsFileNameRevertable);

            right.RevertAllCommand.Execute(null);
            Assert.Equal(new[] { PropertyType.ClickSoundVolume }, Panel.Values.Keys);
        }

        [Fact]
        public void PreviewBeforeASoundIsChosenThrowsAndPlaysNothing()
        {
            var sound = RightSound();
            Assert.Throws<ArgumentNullException>(() => sound.PreviewCommand.Execute(null));
            Assert.Empty(Panel.ClickSoundPreviews);
            Assert.Equal("", new ClickSound(ClickSoundType.Unknown).FileName);
        }
    }
}
