/*
 * Builds single visual effect view models by hand over one editor object, sharing a timeline
 * selection state, a property setter provider and an effect modifier. A test that needs the
 * editor's values back hooks the panel's UpdateUI to the view model's update methods, then changes
 * the selection so the editor sends them. Setters write to the editor's values, and the asserts
 * compare both sides, often in different units: the editor keeps fractions where the view model
 * shows percents, and clip speed and hotspot times are counted in frames.
 */
using System;
using System.Linq;
using EditorHost;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Timeline;
using Prism.Events;
using WPFCommonControls;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Helpers;
using WPFPropertiesPanel.Helpers;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFPropertiesPanel.ViewModel.VisualEffects;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>The visual effects that load without WPF, as the example creates them with the editor stand-in.</summary>
    public class VisualEffectTests
    {
        private readonly Editor _editor = new Editor();
        private readonly TimelineSelectionState _selection;
        private readonly GetPropertySetterProvider _setters;
        private readonly Effects.EffectModifier _modifier;
        private readonly IPresetableEffectViewModel _presets;

        public VisualEffectTests()
        {
            // The selection state takes the panel and an event aggregator created here for it
            // alone.
            _selection = new TimelineSelectionState(new CalloutSelectionStateViewModel(), Panel, new EventAggregator());
            _setters = new GetPropertySetterProvider(_editor.EditAllAnimations);
            _modifier = new Effects.EffectModifier(Panel);
            _presets = new PresetStandIn();
        }

        private EditorPropertiesPanel Panel => _editor.PropertiesPanel;

        [Fact]
        public void GlowShowsTheEditorsValuesAndAfterARevertTheClipsOwn()
        {
            // The glow effect starts with intensity 0.5 and radius 10, the values a revert goes
            // back to.
            Panel.AddEffect(EffectCollections.GlowDef, (PropertyType.GlowIntensity, 0.5), (PropertyType.GlowRadius, 10.0));
            var glow = new GlowViewModel(_modifier, _selection, _presets, _editor.HistoryFreezer, Panel, _setters);
            // Each UpdateUI reaches the glow as the panel's visual part (PropertiesPanelVisualEffectsViewModel) hands it on.
            Panel.UpdateUI += (s, e) =>
            {
                glow.UpdateGlowDoubleProperties(e.DoubleProperties);
                glow.UpdateGlowEaseInOutProperties(e.EaseInOutArgs);
                glow.UpdateGlowRevertableProperties(e.RevertableProperties);
            };
            // Selecting a video clip raises UpdateUI, which fills the glow; 0.5 shows as 50.
            _editor.Selection.Select(SelectionKind.VideoClip);
            Assert.Equal((50.0, 10.0), (glow.Intensity, glow.Radius));

            glow.Radius = 7;
            glow.GlowEaseIn = 1.5;
            // Leaving and reselecting the clip reloads from the editor, which shows the changed
            // radius and ease-in were stored there; only those two are revertable.
            _editor.Selection.Select(SelectionKind.AudioClip);
            _editor.Selection.Select(SelectionKind.VideoClip);
            Assert.Equal((7.0, 1.5), (glow.Radius, glow.GlowEaseIn));
            Assert.True(glow.IsRadiusRevertable && glow.IsGlowEaseInRevertable && !glow.IsIntensityRevertable);

            glow.RevertRadiusCommand.Execute(null);
            glow.RevertGlowEaseInCommand.Execute(null);
            // Revert brings the radius back to the effect's 10 and the ease-in to 0.
            Assert.Equal((10.0, 0.0), (glow.Radius, glow.GlowEaseIn));
            Assert.False(glow.IsRadiusRevertable || glow.IsGlowEaseInRevertable);
        }

        [Fact]
        public void RoundedCornersRevertTheCornersApartFromTheRadius()
        {
            // Corners given 1.0 show as on, and the radius starts at 10.
            Panel.AddEffect(EffectCollections.CornerRoundingDef, (PropertyType.CornerRoundingTopLeft, 1.0), (PropertyType.CornerRoundingTopRight, 1.0),
                            (PropertyType.CornerRoundingBottomLeft, 1.0), (PropertyType.CornerRoundingBottomRight, 1.0), (PropertyType.CornerRoundingRadius, 10.0));
            var corners = new RoundedCornersViewModel(_selection, Panel, _setters, _editor.HistoryFreezer, _modifier, _presets);
            Panel.UpdateUI += (s, e) =>
            {
                corners.UpdateRoundedCornersDoubleProperties(e.DoubleProperties);
                corners.UpdateRoundedCornersRevertableProperties(e.RevertableProperties);
            };
            _editor.Selection.Select(SelectionKind.VideoClip);
            corners.CornerRoundingTopLeft = false;
            corners.CornerRoundingRadius = 12;
            Assert.True(corners.IsCornerRoundingCornersRevertable);

            // Reverting the corners turns top-left back on but leaves radius 12, which stays
            // revertable on its own.
            corners.RevertCornerRoundingCornersCommand.Execute(null);
            Assert.True(corners.CornerRoundingTopLeft);
            Assert.Equal(12, corners.CornerRoundingRadius);
            Assert.False(corners.IsCornerRoundingCornersRevertable);
            Assert.True(corners.IsCornerRoundingRadiusRevertable);
        }

        [Fact]
        public void OutlineEdgesEaseGoesUnderItsModelName()
        {
            var outline = new OutlineEdgesViewModel(_modifier, _selection, _presets, _editor.HistoryFreezer, Panel, _setters,
                                                    new PropertyReverter(Panel, _setters));
            // No UpdateUI hook is needed here, because the asserts read the editor's values, where
            // 75 is stored as 0.75 and the ease-out under "Sketch".
            outline.Intensity = 75;
            outline.EaseOut = 2;
            Assert.Equal(0.75, Panel.Values[PropertyType.OutLineIntensity]);
            Assert.Equal(2.0, Panel.EaseOut["Sketch"]);
            Assert.True(outline.IsEaseOutRevertable);
        }

        [Fact]
        public void MediaMatteModeIsPreviewedAndShownIndeterminate()
        {
            var matte = new MediaMatteViewModel(_modifier, _selection, _presets, _editor.HistoryFreezer, Panel, _setters);
            // Modes are numbered 1 to 4, and the last one is luminance inverted.
            Assert.Equal(new[] { 1, 2, 3, 4 }, matte.MediaMatteModes.Select(m => m.MatteMode));
            matte.IsLivePreviewActive = true;
            // With live preview on, running the preview writes the mode to the editor.
            matte.RunLivePreview(matte.MediaMatteModes.Last());
            Assert.Equal((int)MatteModes.MatteLuminanceInverted, Panel.Values[PropertyType.MatteMode]);

            matte.IsLivePreviewActive = false;
            // A mode marked indeterminate shows as 0, a value outside the listed modes.
            matte.UpdateIndeterminateProperties(new[] { PropertyType.MatteMode });
            Assert.Equal(0, matte.Mode);
            matte.Intensity = 75;
            Assert.Equal(0.75, Panel.Values[PropertyType.MatteIntensity]);
        }

        [Fact]
        public void ClipSpeedAndItsDurationFollowEachOther()
        {
            var speed = new ClipSpeedViewModel(_selection, Panel, _editor.ProjectRates, _modifier);
            // Before an original duration is known, there is no duration to show or edit.
            Assert.Null(speed.MediaDurationMinutesPart);
            Assert.False(speed.ClipSpeedDurationEditable);

            speed.ClipSpeedOriginalDuration = 1000;
            // 1000 frames at speed 2 last 500, and the parts 0, 16, 20 match 30 frames a second,
            // as 16 × 30 + 20 = 500.
            speed.ClipSpeedValue = 2;
            Assert.Equal(2, Panel.ClipSpeed);
            Assert.Equal(500, speed.MediaDuration);
            Assert.Equal((0, 16, 20), (speed.MediaDurationMinutesPart, speed.MediaDurationSecondsPart, speed.MediaDurationFramesPart));

            // Eight seconds and 20 frames make 260 frames, so the speed becomes 1000 / 260.
            speed.MediaDurationSecondsPart = 8;
            Assert.Equal(1000.0 / 260, speed.ClipSpeedValue, 10);
            Assert.Equal(260, speed.MediaDuration);

            // A speed of 0 is refused, and the editor keeps 1000 / 260.
            speed.ClipSpeedValue = 0;
            Assert.Equal(1000.0 / 260, Panel.ClipSpeed, 10);
            speed.MediaDurationFramesPart = 0;
            // Frames 0 gives 240 frames and speed 1000 / 240. Seconds 0 would then leave no
            // duration, so it is refused and the editor keeps that speed.
            speed.MediaDurationSecondsPart = 0;
            Assert.Equal(1000.0 / 240, Panel.ClipSpeed, 10);

            // Revert sets speed 1 and the original 1000 frames, and hides its button.
            speed.RevertClipSpeedCommand.Execute(null);
            Assert.Equal(1, speed.ClipSpeedValue);
            Assert.Equal(1000, speed.MediaDuration);
            Assert.False(speed.ShowClipSpeedRevertButton);
        }

        private HotspotViewModel CreateHotspot() =>
            new HotspotViewModel(_selection, Panel, _editor.HistoryFreezer, new TimelineLengthViewModel(_editor.ProjectRates), _editor.ProjectRates, _modifier);

        [Fact]
        public void HotspotOpensAUrlOnlyOnceItHasAProtocol()
        {
            var hotspot = CreateHotspot();
            hotspot.HotspotJumpToURL = true;
            Assert.Equal(HotspotJumpTypes.Url, Panel.Hotspot.HotspotJumpType);

            hotspot.HotspotURLText = "exa";
            Assert.Null(Panel.Hotspot.HotspotJumpURL);
            hotspot.HotspotURLText = "www.example.com";
            Assert.Equal("http://www.example.com", Panel.Hotspot.HotspotJumpURL);
            Assert.Equal("http://www.example.com", hotspot.HotspotURLText);

            hotspot.TestHotspotCommand.Execute(null);
            Assert.Equal("Url http://www.example.com", Panel.TestedHotspotActions.Single());
            hotspot.RevertHotspotCommand.Execute(null);
            Assert.False(hotspot.CanRevertHotspot);
        }

        [Fact]
        public void HotspotJumpsToAMarkerOrATime()
        {
            var hotspot = CreateHotspot();
            hotspot.UpdateMarkerProperties(new MarkersEventArgs { Markers = { new Marker { Name = "A" }, new Marker { Name = "B" } } });
            // Going to a marker picks the first of the loaded markers.
            hotspot.HotspotGoToMarker = true;
            Assert.True(hotspot.HasMarkers);
            Assert.Equal("A", Panel.Hotspot.CurrentMarker.Name);
            hotspot.TestHotspotCommand.Execute(null);
            Assert.Equal("Marker A", Panel.TestedHotspotActions.Last());

            hotspot.HotspotGoToFrame = true;
            // 1 min 2 s 5 frames is 62 × 30 + 5 = 1865, the time the editor gets.
            hotspot.HotspotGotoFrameMinute = 1;
            hotspot.HotspotGotoFrameSecond = 2;
            hotspot.HotspotGotoFrameFrame = 5;
            Assert.Equal(1865, Panel.Hotspot.HotspotJumpTime);
            // A second of 60, a frame of 30 and a negative minute are out of range and each is
            // refused, leaving 1, 2, 5.
            hotspot.HotspotGotoFrameSecond = 60;
            hotspot.HotspotGotoFrameFrame = 30;
            hotspot.HotspotGotoFrameMinute = -1;
            Assert.Equal((1, 2, 5), (hotspot.HotspotGotoFrameMinute, hotspot.HotspotGotoFrameSecond, hotspot.HotspotGotoFrameFrame));

            // From here each UpdateUI reaches the hotspot as the panel's visual part hands it on; the playhead moves as the example's slider moves it.
            Panel.UpdateUI += (s, e) => hotspot.UpdateHotspotProperties(e.HotspotArgs);
            // Click-to-continue is on before the playhead moves to 95.
            hotspot.HotspotClickToContinue = true;
            _editor.Interop.CursorImages.MovePlayhead(95);
            // Taking the current position switches the action to go-to-frame and splits 95 into 0
            // min 3 s 5 frames.
            hotspot.HotspotCurrentPositionCommand.Execute(null);
            Assert.True(hotspot.HotspotGoToFrame);
            Assert.False(hotspot.HotspotClickToContinue);
            Assert.Equal((0, 3, 5), (hotspot.HotspotGotoFrameMinute, hotspot.HotspotGotoFrameSecond, hotspot.HotspotGotoFrameFrame));
        }

        [Fact]
        public void ShadowAngleRoundsToTheClosestDirection()
        {
            var converter = new DropShadowAngleToDirectionConverter();
            Assert.Equal(new[] { Direction.Right, Direction.Top, Direction.BottomRight, Direction.BottomLeft },
                         new[] { 350, -90, 22.5, 855 }.Select(converter.GetClosestDirectionToAngle));
            Assert.Equal(225, converter.GetAngleFromDirection(Direction.TopLeft));
        }

        [Fact]
        public void ColorAdjustmentShowsTheEditorsFractionsAndRevertsItsBlendingRange()
        {
            // Saturation 1.2 shows as 20 while brightness 0.5 shows as 50, so the two properties
            // don't share one scale.
            Panel.AddEffect(EffectCollections.ColorAdjustmentDef, (PropertyType.ColorAdjustmentBrightness, 0.0), (PropertyType.ColorAdjustmentContrast, 1.0),
                            (PropertyType.ColorAdjustmentSaturation, 1.2), (PropertyType.ColorAdjustmentBlendingRangeShadowEnd, 0.0));
            var adjustment = new ColorAdjustmentViewModel(_selection, Panel, _setters, _editor.HistoryFreezer, _editor.ProgramInfo, _modifier, _presets);
            Panel.UpdateUI += (s, e) =>
            {
                adjustment.UpdateColorAdjustmentDoubleProperties(e.DoubleProperties);
                // The shadow end comes from the same arguments but through its own method, keyed
                // by the property type; the indexer needs that key present, which the effect added
                // above provides.
                adjustment.UpdateBlendingRangeBrightnessParameters(PropertyType.ColorAdjustmentBlendingRangeShadowEnd,
                                                                   e.DoubleProperties[PropertyType.ColorAdjustmentBlendingRangeShadowEnd]);
                adjustment.UpdateColorAdjustmentRevertableProperties(e.RevertableProperties);
            };
            _editor.Selection.Select(SelectionKind.VideoClip);
            Assert.Equal(20, adjustment.ColorAdjustmentSaturation, 10);
            adjustment.ColorAdjustmentBrightness = 50;
            var range = (BlendingRange.BlendingRangeViewModel)adjustment.BlendingRangeViewModel;
            // The second pointer's brightness is changed so the revert below has a blending range
            // change to undo.
            range.Pointers.ElementAt(1).Brightness = 30;
            Assert.Equal(0.5, Panel.Values[PropertyType.ColorAdjustmentBrightness]);
            Assert.True(adjustment.ColorAdjustmentBrightnessRevertable);

            adjustment.ColorAdjustmentEaseIn = 1;
            Assert.True(adjustment.ShowColorAdjustmentEaseInRevertButton);
            // One revert command restores both the brightness and the pointer to the effect's 0
            // and clears both revertable states.
            adjustment.RevertColorAdjustmentCommand.Execute(null);
            Assert.Equal((0.0, 0.0), (adjustment.ColorAdjustmentBrightness, range.Pointers.ElementAt(1).Brightness));
            Assert.False(adjustment.ColorAdjustmentBrightnessRevertable || range.IsPresetRevertable);
        }
    }
}
