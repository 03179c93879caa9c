using System;
using System.Linq;
using EditorHost;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Timeline;
using Prism.Events;
using WPFCommonControls;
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
            _selection = new TimelineSelectionState(new CalloutSelectionStateViewModel(), Panel, new EventAggregator());
            _setters = new GetPropertySetterProvider(_editor.EditAllAnimations);
            _modifier = new Effects.EffectModifier(Panel);
            _presets = new PresetStandIn();
        }

        private EditorPropertiesPanel Panel => _editor.PropertiesPanel;

        [Fact]
        public void GlowSettingsEaseAndRevertReachTheEditor()
        {
            var glow = new GlowViewModel(_modifier, _selection, _presets, _editor.HistoryFreezer, Panel, _setters);
            glow.Intensity = 50;
            glow.Radius = 7;
            Assert.Equal(0.5, Panel.Values[PropertyType.GlowIntensity]);
            Assert.Equal(7.0, Panel.Values[PropertyType.GlowRadius]);

            glow.GlowEaseIn = 1.5;
            Assert.Equal(1.5, Panel.EaseIn["Glow"]);
            Assert.True(glow.IsGlowEaseInRevertable);

            glow.RevertGlowCommand.Execute(null);
            Assert.Empty(Panel.Values);
            glow.RevertGlowEaseInCommand.Execute(null);
            Assert.False(Panel.EaseIn.ContainsKey("Glow"));
        }

        [Fact]
        public void RoundedCornersRevertTheCornersApartFromTheRadius()
        {
            var corners = new RoundedCornersViewModel(_selection, Panel, _setters, _editor.HistoryFreezer, _modifier, _presets);
            corners.CornerRoundingTopLeft = true;
            corners.CornerRoundingRadius = 12;
            corners.RevertCornerRoundingCornersCommand.Execute(null);
            Assert.False(Panel.Values.ContainsKey(PropertyType.CornerRoundingTopLeft));
            Assert.True(Panel.Values.ContainsKey(PropertyType.CornerRoundingRadius));

            corners.UpdateRoundedCornersRevertableProperties(new[] { PropertyType.CornerRoundingBottomRight });
            Assert.True(corners.IsCornerRoundingCornersRevertable);
            Assert.False(corners.IsCornerRoundingRadiusRevertable);
        }

        [Fact]
        public void OutlineEdgesEaseGoesUnderItsModelName()
        {
            var outline = new OutlineEdgesViewModel(_modifier, _selection, _presets, _editor.HistoryFreezer, Panel, _setters,
                                                    new PropertyReverter(Panel, _setters));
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
            Assert.Equal(new[] { 1, 2, 3, 4 }, matte.MediaMatteModes.Select(m => (int)m.MatteMode));
            matte.IsLivePreviewActive = true;
            matte.RunLivePreview(matte.MediaMatteModes.Last());
            Assert.Equal((int)MatteModes.MatteLuminanceInverted, Panel.Values[PropertyType.MatteMode]);

            matte.IsLivePreviewActive = false;
            matte.UpdateIndeterminateProperties(new[] { PropertyType.MatteMode });
            Assert.Equal(0, (int)matte.Mode);
            matte.Intensity = 75;
            Assert.Equal(0.75, Panel.Values[PropertyType.MatteIntensity]);
        }

        [Fact]
        public void ClipSpeedAndItsDurationFollowEachOther()
        {
            var speed = new ClipSpeedViewModel(_selection, Panel, _editor.ProjectRates, _modifier);
            Assert.Null(speed.MediaDurationMinutesPart);
            Assert.False(speed.ClipSpeedDurationEditable);

            speed.ClipSpeedOriginalDuration = 1000;
            speed.ClipSpeedValue = 2;
            Assert.Equal(2, Panel.ClipSpeed);
            Assert.Equal(500, speed.MediaDuration);
            Assert.Equal((0, 16, 20), (speed.MediaDurationMinutesPart, speed.MediaDurationSecondsPart, speed.MediaDurationFramesPart));

            speed.MediaDurationSecondsPart = 8;
            Assert.Equal(1000.0 / 260, speed.ClipSpeedValue, 10);
            Assert.Equal(260, speed.MediaDuration);

            speed.ClipSpeedValue = 0;
            Assert.Equal(1000.0 / 260, Panel.ClipSpeed, 10);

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
            hotspot.HotspotGoToMarker = true;
            Assert.True(hotspot.HasMarkers);
            Assert.Equal("A", Panel.Hotspot.CurrentMarker.Name);
            hotspot.TestHotspotCommand.Execute(null);
            Assert.Equal("Marker A", Panel.TestedHotspotActions.Last());

            hotspot.HotspotGoToFrame = true;
            hotspot.HotspotGotoFrameMinute = 1;
            hotspot.HotspotGotoFrameSecond = 2;
            hotspot.HotspotGotoFrameFrame = 5;
            Assert.Equal(1865, Panel.Hotspot.HotspotJumpTime);
            hotspot.HotspotGotoFrameSecond = 60;
            hotspot.HotspotGotoFrameFrame = 30;
            hotspot.HotspotGotoFrameMinute = -1;
            Assert.Equal((1, 2, 5), (hotspot.HotspotGotoFrameMinute, hotspot.HotspotGotoFrameSecond, hotspot.HotspotGotoFrameFrame));

            Panel.UIUpdating = true;
            hotspot.UpdateHotspotProperties(new HotspotEventArgs { HotspotJumpType = HotspotJumpTypes.FrameTime, HotspotJumpTime = 95 });
            Assert.True(hotspot.HotspotGoToFrame);
            Assert.Equal((0, 3, 5), (hotspot.HotspotGotoFrameMinute, hotspot.HotspotGotoFrameSecond, hotspot.HotspotGotoFrameFrame));
        }

        [Theory]
        [InlineData(350, Direction.Right)]
        [InlineData(-90, Direction.Top)]
        [InlineData(22.5, Direction.BottomRight)]
        [InlineData(855, Direction.BottomLeft)]
        public void ShadowAngleRoundsToTheClosestDirection(double angle, Direction expected)
        {
            var converter = new DropShadowAngleToDirectionConverter();
            Assert.Equal(expected, converter.GetClosestDirectionToAngle(angle));
            Assert.Equal(225, converter.GetAngleFromDirection(Direction.TopLeft));
            Assert.Throws<InvalidOperationException>(() => converter.GetAngleFromDirection(Direction.MiddleMiddle));
        }

        [Fact]
        public void ColorAdjustmentSendsFractionsAndRevertsItsBlendingRange()
        {
            var adjustment = new ColorAdjustmentViewModel(_selection, Panel, _setters, _editor.HistoryFreezer, _editor.ProgramInfo, _modifier, _presets);
            adjustment.ColorAdjustmentBrightness = 50;
            adjustment.ColorAdjustmentSaturation = 50;
            Assert.Equal(0.5, Panel.Values[PropertyType.ColorAdjustmentBrightness]);
            Assert.Equal(1.5, Panel.Values[PropertyType.ColorAdjustmentSaturation]);

            adjustment.ColorAdjustmentEaseIn = 1;
            Assert.Equal(1.0, Panel.EaseIn["ColorAdjustment"]);
            Assert.True(adjustment.ShowColorAdjustmentEaseInRevertButton);

            Panel.Values[PropertyType.ColorAdjustmentBlendingRangeShadowEnd] = 0.3;
            adjustment.RevertColorAdjustmentCommand.Execute(null);
            Assert.Empty(Panel.Values);
        }
    }
}
