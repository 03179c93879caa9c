/*
 * Exercises the cursor magnify, right-click warp and click sound view models by setting their
 * properties and reading what the editor's PropertiesPanel received. Every view model shares the
 * one panel, setter provider, EffectModifier and selection state built in the constructor, so
 * values written by one are visible to the others' reverts. The joined tests add effects with
 * starting values, subscribe to Panel.UpdateUI and feed each event back into a view model by hand,
 * then select a video clip to raise the first update. Later edits and reverts arrive through the
 * same handler, so the captured event is the latest one.
 */
using System.IO;
using System.Linq;
using EditorHost;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Prism.Events;
using Theming.Colors;
using WPFCommonFiles.Effects;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.SelectionLogic;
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
        /// <summary>
        /// One EffectModifier over the panel, shared by every view model the test builds.
        /// </summary>
        private readonly Effects.EffectModifier _modifier;

        public CursorEffectTests()
        {
            _selection = new TimelineSelectionState(new CalloutSelectionStateViewModel(), Panel, new EventAggregator());
            _setters = new GetPropertySetterProvider(_editor.EditAllAnimations);
            _modifier = new Effects.EffectModifier(Panel);
        }

        /// <summary>
        /// Every read and write goes through the single panel of this test's editor.
        /// </summary>
        private EditorPropertiesPanel Panel => _editor.PropertiesPanel;

        /// <summary>
        /// These factories build a fresh view model on each call, so a test that needs one twice
        /// must hold on to it.
        /// </summary>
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
            // Size, zoom and shadow pass through unchanged, while softness 50 arrives as 0.5.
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
            // ShouldShowBefore maps to a z-order: true writes 25 and false writes 100, and after
            // null the value still reads 100.
            warp.ShouldShowBefore = true;
            Assert.Equal(0.3, Panel.Values[PropertyType.RightClickWarpIntensity]);
            Assert.Equal(25.0, Panel.Values[PropertyType.RightClickWarpZOrder]);
            warp.ShouldShowBefore = false;
            Assert.Equal(100.0, Panel.Values[PropertyType.RightClickWarpZOrder]);
            warp.ShouldShowBefore = null;
            Assert.Equal(100.0, Panel.Values[PropertyType.RightClickWarpZOrder]);
        }

        /// <summary>The magnify as the cursor section hands it each UpdateUI (its values reach it through the section's setters, which need WPF).</summary>
        private CursorMagnifyViewModel JoinedMagnify()
        {
            // These starting values are what reverts return to: size 100, zoom 2, shadow 0,
            // softness 0.2.
            Panel.AddEffect(EffectCollections.CursorMagnifyDef, (PropertyType.CursorMagnifySize, 100.0), (PropertyType.CursorMagnifyZoom, 2.0),
                            (PropertyType.CursorMagnifyShadow, 0.0), (PropertyType.CursorMagnifySoftness, 0.2));
            var magnify = Magnify();
            // The handler keeps the last event in _shown and feeds its ease and revertable parts
            // into the magnify, as the cursor section would.
            Panel.UpdateUI += (s, e) =>
            {
                _shown = e;
                magnify.UpdateEaseInOutProperties(e.EaseInOutArgs);
                magnify.UpdateRevertableProperties(e.RevertableProperties);
            };
            // Selecting a video clip makes the panel raise UpdateUI, so _shown is set before any
            // test reads it.
            _editor.Selection.Select(SelectionKind.VideoClip);
            return magnify;
        }

        /// <summary>
        /// Written by the handler in JoinedMagnify; the tests read it after each change.
        /// </summary>
        private UpdateUIEventArgs _shown;

        [Fact]
        public void EaseInAndOutGoUnderTheEffectNameAndARevertShowsNone()
        {
            var magnify = JoinedMagnify();
            // Ease values go out under the effect name: EaseIn 1.5 shows up as CursorMagnifyEaseIn
            // in the next event.
            magnify.EaseIn = 1.5;
            magnify.EaseOut = 2;
            Assert.Equal(1.5, _shown.EaseInOutArgs.CursorMagnifyEaseIn);
            Assert.True(magnify.IsEaseInRevertable);

            // Reverting ease in resets it to 0 and clears only its own revert flag; ease out stays
            // revertable.
            magnify.RevertEaseInCommand.Execute(null);
            Assert.Equal(0, magnify.EaseIn);
            Assert.False(magnify.IsEaseInRevertable);
            Assert.True(magnify.IsEaseOutRevertable);
        }

        [Fact]
        public void RevertOneSettingThenTheWholeEffect()
        {
            var magnify = JoinedMagnify();
            // Size 40 is reported back and becomes revertable, while Shadow, untouched, has
            // nothing to revert.
            magnify.Size = 40;
            magnify.Zoom = 3;
            magnify.EaseIn = 1;
            Assert.Equal(40, _shown.DoubleProperties[PropertyType.CursorMagnifySize]);
            Assert.True(magnify.IsSizeRevertable);
            Assert.False(magnify.IsShadowRevertable);

            // Reverting Size restores the starting 100 and leaves Zoom, still at 3, revertable.
            magnify.RevertSizeCommand.Execute(null);
            Assert.Equal(100, _shown.DoubleProperties[PropertyType.CursorMagnifySize]);
            Assert.False(magnify.IsSizeRevertable);
            Assert.True(magnify.IsZoomRevertable);

            // RevertAll brings zoom back to 2, yet the EaseIn set earlier stays revertable, so the
            // ease values are not part of this revert.
            magnify.RevertAllCommand.Execute(null);
            Assert.Equal(2, _shown.DoubleProperties[PropertyType.CursorMagnifyZoom]);
            Assert.False(magnify.IsZoomRevertable);
            Assert.True(magnify.IsEaseInRevertable);
        }

        [Fact]
        public void ChooseAClickSoundItsVolumeAndPreviewIt()
        {
            var sound = LeftSound();
            // The sound list comes in a fixed order; choosing the last one takes its file name.
            Assert.Equal(new[] { "Click Mouse", "Click Laptop" }, sound.ClickSounds.Select(s => s.DisplayName));
            sound.FileName = sound.ClickSounds.Last().FileName;
            // Volume 75 arrives as 0.75, and the file and volume edits are recorded together as
            // one TextboxChangedProperties undo step.
            sound.Volume = 75;
            Assert.Equal("laptop_click_single.wav", Panel.Values[PropertyType.ClickSoundFilePath]);
            Assert.Equal(0.75, Panel.Values[PropertyType.ClickSoundVolume]);
            Assert.Equal(new[] { FreezeType.TextboxChangedProperties }, _editor.HistoryFreezer.UndoSteps);

            // Preview passes the file's full path under SoundFXFolder together with the same 0.75
            // volume.
            sound.PreviewCommand.Execute(null);
            Assert.Equal((Path.Combine(_editor.ProgramInfo.SoundFXFolder, "laptop_click_single.wav"), 0.75), Panel.ClickSoundPreviews.Single());
        }

        [Fact]
        public void TheEditorReportsEachClickSoundAndOrderAndAfterARevertTheMediasOwn()
        {
            // Both sounds start at volume 1.0 with the mouse click file, and the warp at intensity
            // 0.5 and z-order 100.
            Panel.AddEffect(EffectCollections.LeftClickSoundDef, (PropertyType.LeftClickSoundResource, "mouse_click_single.wav"),
                            (PropertyType.LeftClickSoundVolume, 1.0));
            Panel.AddEffect(EffectCollections.RightClickSoundDef, (PropertyType.RightClickSoundResource, "mouse_click_single.wav"),
                            (PropertyType.RightClickSoundVolume, 1.0));
            Panel.AddEffect(EffectCollections.RightClickWarpDef, (PropertyType.RightClickWarpIntensity, 0.5), (PropertyType.RightClickWarpZOrder, 100.0));
            // Left and right sounds share the panel but write their own property types, which the
            // volume checks below tell apart.
            var (left, right) = (LeftSound(), RightSound());
            var warp = new RightClickWarpViewModel(Panel, _setters, _modifier, _selection, new ThemeColorPaletteFactory(), new ColorPickerStateViewModel(),
                                                   _editor.HistoryFreezer, new PresetStandIn());
            UpdateUIEventArgs shown = null;
            // As the cursor section hands each UpdateUI on: the file name through the sound's setter, which opens an undo edit.
            Panel.UpdateUI += (s, e) =>
            {
                shown = e;
                // Setting FileName from the event mirrors the cursor section; the assertions below
                // check that this refresh opens no undo step.
                left.FileName = e.StringProperties[PropertyType.LeftClickSoundResource];
                left.UpdateRevertableProperties(e.RevertableProperties);
            };
            _editor.Selection.Select(SelectionKind.VideoClip);
            // After the first update the file name matches the media, is not revertable, and no
            // undo step has been opened.
            Assert.Equal("mouse_click_single.wav", left.FileName);
            Assert.False(left.IsFileNameRevertable);
            Assert.Empty(_editor.HistoryFreezer.UndoSteps);
            // Warp z-order 100 reports ShowBefore as false, while the rings, which have no effect
            // added, report null.
            Assert.False(shown.CursorArgs.RightClickWarpShowBefore);
            Assert.Null(shown.CursorArgs.LeftClickRingsShowBefore);

            left.Volume = 75;
            right.Volume = 50;
            warp.ShouldShowBefore = true;
            // Each volume reaches its own property: 75 and 50 become 0.75 and 0.5.
            Assert.Equal((0.75, 0.5), (shown.DoubleProperties[PropertyType.LeftClickSoundVolume], shown.DoubleProperties[PropertyType.RightClickSoundVolume]));
            Assert.True(shown.CursorArgs.RightClickWarpShowBefore);
            Assert.True(left.IsVolumeRevertable);

            // Reverting all on the right sound restores only its volume to 1.0; the left keeps
            // 0.75 until its own volume revert.
            right.RevertAllCommand.Execute(null);
            Assert.Equal((0.75, 1.0), (shown.DoubleProperties[PropertyType.LeftClickSoundVolume], shown.DoubleProperties[PropertyType.RightClickSoundVolume]));
            left.RevertVolumeCommand.Execute(null);
            Assert.Equal(1.0, shown.DoubleProperties[PropertyType.LeftClickSoundVolume]);
            Assert.False(left.IsVolumeRevertable);
        }
    }
}
