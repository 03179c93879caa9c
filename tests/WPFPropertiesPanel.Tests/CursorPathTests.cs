/*
 * Checks the cursor smoothing view model and the display names of the cursor path interpolation
 * choices. The smoothing tests give the recorded cursor its own starting values, then subscribe to
 * UpdateUI to feed revertable or indeterminate state back into the view model, and select media to
 * raise that event. Writes reach the editor's PropertiesPanel through a GetPropertySetterProvider
 * over the editor's EditAllAnimations.
 */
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

        /// <summary>
        /// Builds a new view model per call; each test creates it after setting the cursor's
        /// starting values.
        /// </summary>
        private CursorSmoothingViewModel Smoothing() => new CursorSmoothingViewModel(Panel, new GetPropertySetterProvider(_editor.EditAllAnimations));


        [Fact]
        public void SmoothingSettingsReachTheEditorAndRevert()
        {
            // All four settings start at 0 on the recorded cursor, so every revert below returns
            // to 0.
            Panel.SetOwnValues(EditorCursor.RecordedCursor, (PropertyType.CursorSmoothingEasing, 0.0), (PropertyType.CursorSmoothingLingering, 0.0),
                               (PropertyType.CursorSmoothingDelay, 0.0), (PropertyType.CursorSmoothingDuration, 0.0));
            var smoothing = Smoothing();
            UpdateUIEventArgs shown = null;
            // As the cursor section hands each UpdateUI on; its values reach the smoothing through the section's setters (WPF).
            Panel.UpdateUI += (s, e) =>
            {
                shown = e;
                smoothing.UpdateCursorSmoothingRevertableProperties(e.RevertableProperties);
            };
            _editor.Selection.Select(SelectionKind.VideoClip);
            // The booleans become numbers on the way out: Easing true sends 3.0 and Lingering true
            // sends 1.0, while Delay and Duration pass through as given.
            smoothing.Easing = true;
            smoothing.Lingering = true;
            smoothing.Delay = 0.5;
            smoothing.Duration = 2;
            Assert.Equal(new[] { 3.0, 1.0, 0.5, 2.0 },
                         new[] { PropertyType.CursorSmoothingEasing, PropertyType.CursorSmoothingLingering, PropertyType.CursorSmoothingDelay, PropertyType.CursorSmoothingDuration }
                             .Select(p => shown.DoubleProperties[p]));
            Assert.True(smoothing.IsEasingRevertable && smoothing.IsDurationRevertable && smoothing.IsDelayRevertable);

            // The first revert clears Easing alone; RevertCursorSmoothingCommand then returns the
            // remaining settings, Duration and Delay among them, to 0.
            smoothing.RevertEasingCommand.Execute(null);
            Assert.Equal(0.0, shown.DoubleProperties[PropertyType.CursorSmoothingEasing]);
            Assert.False(smoothing.IsEasingRevertable);
            smoothing.RevertCursorSmoothingCommand.Execute(null);
            Assert.Equal(0.0, shown.DoubleProperties[PropertyType.CursorSmoothingDuration]);
            Assert.False(smoothing.IsDurationRevertable || smoothing.IsDelayRevertable);
        }

        [Fact]
        public void TwoRecordingsWithOtherSmoothingShowItMixedAndBothTakeAChange()
        {
            // The first recording has easing 0 and the second has 3; the third medium is not a
            // recording.
            Panel.SetOwnValues(EditorCursor.RecordedCursor, (PropertyType.CursorSmoothingEasing, 0.0));
            var second = new EditorMedium { IsRecording = true };
            second.Values[PropertyType.CursorSmoothingEasing] = 3.0;
            _editor.Selection.OtherMedia.AddRange(new[] { second, new EditorMedium() });
            var smoothing = Smoothing();
            // As the cursor section hands each UpdateUI on (WPF).
            Panel.UpdateUI += (s, e) => smoothing.IsEasingIndeterminate = e.IndeterminateProperties.Contains(PropertyType.CursorSmoothingEasing);
            _editor.Selection.Select(SelectionKind.SeveralMedia);
            Assert.Null(smoothing.Easing);

            // Setting true and then false leaves false, so a value set after the mixed state is
            // kept.
            smoothing.Easing = true;
            smoothing.Easing = false;
            Assert.False(smoothing.Easing);
        }

        [Fact]
        public void MixedSmoothingShowsNoValueAndSendsNothing()
        {
            var smoothing = Smoothing();
            // While indeterminate, Easing reads null; neither setting it to null nor setting
            // Lingering to false writes anything to the panel, and clearing the flag shows false.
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
            // Unspecified gets an empty display name.
            Assert.Equal("", new CursorPathInterpolaterTypeItem(CursorPathInterpolaterType.Unspecified).DisplayName);
        }
    }
}
