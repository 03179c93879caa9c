using System.Linq;
using EditorHost;
using InteropDependencies.CursorImage;
using InteropDependencies.CursorPath;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.CursorPath;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.CursorPath;
using WPFPropertiesPanel.CursorSmoothing;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>
    /// The cursor tab's parts that load without WPF (cursor smoothing, the interpolation choices) and what the editor
    /// stand-in reports to the cursor tab as the example joins them.
    /// </summary>
    public class CursorPathTests
    {
        private readonly Editor _editor = new Editor();

        private EditorPropertiesPanel Panel => _editor.PropertiesPanel;

        private CursorSmoothingViewModel Smoothing() => new CursorSmoothingViewModel(Panel, new GetPropertySetterProvider(_editor.EditAllAnimations));

        private UpdateUIEventArgs Report() => _editor.Cursor.CreateUpdateUIEventArgs(false);

        [Fact]
        public void SmoothingSettingsReachTheEditorAndRevert()
        {
            var smoothing = Smoothing();
            smoothing.Easing = true;
            smoothing.Lingering = true;
            smoothing.Delay = 0.5;
            smoothing.Duration = 2;
            Assert.Equal(new object[] { 3.0, 1.0, 0.5, 2.0 },
                         new[] { PropertyType.CursorSmoothingEasing, PropertyType.CursorSmoothingLingering, PropertyType.CursorSmoothingDelay, PropertyType.CursorSmoothingDuration }
                             .Select(p => Panel.Values[p]));

            smoothing.UpdateCursorSmoothingRevertableProperties(Panel.Values.Keys.Where(p => p != PropertyType.CursorSmoothingDelay));
            Assert.True(smoothing.IsEasingRevertable && smoothing.IsDurationRevertable);
            Assert.False(smoothing.IsDelayRevertable);

            smoothing.RevertEasingCommand.Execute(null);
            Assert.Equal(3, Panel.Values.Count);
            smoothing.RevertCursorSmoothingCommand.Execute(null);
            Assert.Empty(Panel.Values);
        }

        [Fact]
        public void MixedSmoothingShowsNoValueAndSendsNothing()
        {
            var smoothing = Smoothing();
            smoothing.IsEasingIndeterminate = true;
            Assert.Null(smoothing.Easing);
            smoothing.Easing = null;
            smoothing.Lingering = false;
            Assert.Empty(Panel.Values);
            smoothing.IsEasingIndeterminate = false;
            Assert.False(smoothing.Easing);
        }

        [Fact]
        public void TheOfferedInterpolationsHaveTheirNames()
        {
            Assert.Equal(new[] { Resources.IDS_Cursor_Path_Interpolater_Type_Bezier, Resources.IDS_Cursor_Path_Interpolater_Type_Adaptive,
                                 Resources.IDS_Cursor_Path_Interpolater_Type_Minimal, Resources.IDS_Cursor_Path_Interpolater_Type_Averaged },
                         new[] { CursorPathInterpolaterType.Bezier, CursorPathInterpolaterType.Adaptive, CursorPathInterpolaterType.Minimal, CursorPathInterpolaterType.Averaged }
                             .Select(t => new CursorPathInterpolaterTypeItem(t).DisplayName));
            Assert.Equal("", new CursorPathInterpolaterTypeItem(CursorPathInterpolaterType.Unspecified).DisplayName);
        }

        [Fact]
        public void EditThePathChangeAPointRestoreItAndFinish()
        {
            var coordinator = new CursorPathEditCoordinator(_editor.Interop);
            var path = _editor.Interop.CursorPath;
            Assert.False(coordinator.ShouldCoordinateEditing());
            _editor.Cursor.SelectMediaWithCursor(3);

            coordinator.CoordinateEditing();
            path.SelectPoints(1, 2);
            path.SetInterpolaterType(CursorPathInterpolaterType.Minimal);
            path.SetLineType(CursorPathLineType.CurvedInCurvedOut);
            var report = Report();
            Assert.True(path.IsAnySelectedMediaInCursorPathEditingMode());
            Assert.True(report.BaseArgs.CanRestore);
            Assert.Equal(CursorPathInterpolaterType.Minimal, report.CursorPathArgs.CursorPathInterpolaterType);
            Assert.Equal(CursorPathLineType.Unspecified, report.CursorPathArgs.CursorPathLineType);
            Assert.Equal(CursorPathLineType.CurvedInCurvedOut, path.Points[1].LineType);
            Assert.Equal(CursorPathLineType.LinearInLinearOut, path.Points[2].LineType);

            path.RestoreMediaCursorPath();
            Assert.False(Report().BaseArgs.CanRestore);
            coordinator.CoordinateEditing();
            Assert.False(path.IsAnySelectedMediaInCursorPathEditingMode());
            Assert.False(Report().CursorPathArgs.IsAnyCursorPathPointSelected);
        }

        [Theory]
        [InlineData(0, true, true, false, false)]
        [InlineData(1, true, true, true, true)]
        [InlineData(2, true, false, true, false)]
        public void APointTakesNoCurveOnASideItHasNot(int point, bool linearLinear, bool linearCurved, bool curvedLinear, bool curvedCurved)
        {
            var path = _editor.Interop.CursorPath;
            _editor.Cursor.SelectMediaWithCursor(3);
            path.SelectPoints(point);
            Assert.False(path.CanChangeAnySelectedKeyframeToLineType(CursorPathLineType.LinearInLinearOut));
            path.StartEditingCursorPath();
            path.SelectPoints(point);
            Assert.Equal(new[] { linearLinear, linearCurved, curvedLinear, curvedCurved, false },
                         new[] { CursorPathLineType.LinearInLinearOut, CursorPathLineType.LinearInCurvedOut, CursorPathLineType.CurvedInLinearOut,
                                 CursorPathLineType.CurvedInCurvedOut, CursorPathLineType.Unspecified }
                             .Select(path.CanChangeAnySelectedKeyframeToLineType));
        }

        [Fact]
        public void CursorOpacityAndScaleAreReportedAndRevertableOffTheirDefaults()
        {
            Assert.Empty(Report().DoubleProperties);
            _editor.Cursor.SelectMediaWithCursor(3);
            Panel.ChangeDoublePropertyValue(PropertyType.CursorMediaOpacity, 0.5, PropertySetter.RegularPropertySetter);
            Panel.ChangeDoublePropertyValue(PropertyType.CursorMediaScale, 1, PropertySetter.RegularPropertySetter);
            var report = Report();
            Assert.Equal(0.5, report.DoubleProperties[PropertyType.CursorMediaOpacity]);
            Assert.Equal(new[] { PropertyType.CursorMediaOpacity }, report.RevertableProperties);
            Assert.False(report.DoubleProperties.ContainsKey(PropertyType.CursorEffectOpacityInInches));

            _editor.Cursor.CursorPathEffectSelected = true;
            report = Report();
            Assert.True(report.BaseArgs.ShouldSetCursorEffectProperties && report.BaseArgs.ShouldSetCursorMediaProperties);
            Assert.Equal(1.0, report.DoubleProperties[PropertyType.CursorEffectScaleInInches]);
        }

        [Fact]
        public void ReplaceOrHideTheCursorAlongTheTimeline()
        {
            var images = _editor.Interop.CursorImages;
            _editor.Cursor.SelectMediaWithCursor(3, "Recorded1");
            Assert.Equal(new[] { "Recorded1" }, images.GetCursorImageSources(CursorImagePackType.Recorded).Keys);
            images.AddKeyframe();
            Assert.Empty(images.Keyframes);

            images.SetCursorImageReplacementType(CursorImageReplacementType.Replace);
            images.ChangeCursorImage("Hand");
            images.MovePlayhead(10);
            images.AddKeyframe();
            images.ChangeCursorImage("MacHand");
            images.MovePlayhead(5);
            Assert.Equal("Hand", images.GetCursorImageId());
            Assert.False(images.CanMovePlayheadToNextImage(goToPreviousKeyframe: true));
            images.MovePlayheadToNextImage(goToPreviousImage: false);
            Assert.True(images.IsPlayheadOverKeyframe());
            Assert.Equal("MacHand", images.GetCursorImageId());

            images.SetCursorImageReplacementType(CursorImageReplacementType.Hide);
            Assert.Equal(CursorImageReplacementType.Hide, Report().CursorImageArgs.CursorImageReplacementType);
            Assert.False(images.CanAddOrRemoveKeyframe());
        }

        [Fact]
        public void ImportedCursorsKeepTheirHotspotOnTheImage()
        {
            var images = _editor.Interop.CursorImages;
            var name = images.AddCustomCursor("arrow.png", 32, 24);
            images.MoveCursorHotspot(name, 40, -3, true);
            images.MoveCursorHotspot("Unknown", 1, 1, true);
            Assert.Equal((32.0, 0.0), images.GetCursorHotspotPosition(name));
            Assert.Equal((0.0, 0.0), images.GetCursorHotspotPosition("Unknown"));
            Assert.Equal(1, images.HotspotSaveCount);

            images.ChangeCursorImage(name);
            Assert.False(images.RemoveCustomCursor("Arrow"));
            Assert.True(images.RemoveCustomCursor(name));
            Assert.Equal("Arrow", images.GetCursorImageId());
            Assert.NotEqual(name, images.AddCustomCursor("arrow.png", 32, 32));
        }
    }
}
