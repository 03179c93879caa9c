/*
 * Drives the blend mode, blending range, freeze region, background removal bypass, LUT and dynamic
 * effect view models against an in-memory Editor. It checks what each view model writes into the
 * panel's Values dictionary and what it shows back. Every test builds its view model from the
 * constructor's shared pieces: one EventAggregator, one TimelineSelectionState and one
 * EffectModifier, all over the same PropertiesPanel, so a view model's writes and the reads that
 * come back through UpdateUI meet in one place. Where a view model must see the selection change,
 * the test forwards UpdateUI to it the way the panel's visual part does, then calls
 * Editor.Selection.Select to raise it. The LUT tests write files under a temp folder that is
 * unique to each instance, and Dispose removes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using EditorHost;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;
using Prism.Events;
using SystemWrapper.IO;
using Theming.Colors;
using WPFCommonFiles.BlendingRange;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.LUTs;
using WPFPropertiesPanel.BackgroundRemoval;
using WPFPropertiesPanel.BlendingRange;
using WPFPropertiesPanel.BlendMode;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.FreezeRegion;
using WPFPropertiesPanel.LUTs;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel.Annotations;
using Modes = WPFCommonFiles.BlendMode.Modes;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>The effect modules as the example creates them with the editor stand-in.</summary>
    public class EffectModuleTests : IDisposable
    {
        private readonly Editor _editor = new Editor();
        private readonly EventAggregator _events = new EventAggregator();
        /// <summary>
        /// Assigned in the constructor because it needs the editor's panel and the aggregator
        /// above, and a C# field initialiser cannot read other instance fields.
        /// </summary>
        private readonly TimelineSelectionState _selection;
        /// <summary>
        /// Built from the editor's EditAllAnimations value and handed to every view model that
        /// takes setters, so they all write through the same provider.
        /// </summary>
        private readonly GetPropertySetterProvider _setters;
        private readonly EffectModifier _modifier;
        /// <summary>
        /// A new GUID for each test instance keeps runs from sharing LUT files. The folder only
        /// comes into being when CreateLut creates its builtin subfolder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "lut-tests-" + Guid.NewGuid());

        public EffectModuleTests()
        {
            _selection = new TimelineSelectionState(new CalloutSelectionStateViewModel(), _editor.PropertiesPanel, _events);
            _setters = new GetPropertySetterProvider(_editor.EditAllAnimations);
            _modifier = new EffectModifier(_editor.PropertiesPanel);
        }

        /// <summary>
        /// xUnit disposes the class after each test. The existence check covers tests that never
        /// touched the disk, and the recursive delete also removes the builtin and user subfolders
        /// and any files written straight into the folder.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        /// <summary>
        /// Asserting on these values checks what reached the editor, as opposed to what a view
        /// model merely shows.
        /// </summary>
        private Dictionary<PropertyType, object> Values => _editor.PropertiesPanel.Values;

        /// <summary>
        /// Nothing forwards UpdateUI to this instance, so it writes to the panel but never reads
        /// anything back. The live preview test relies on that.
        /// </summary>
        private BlendModeViewModel CreateBlendMode() =>
            new BlendModeViewModel(_modifier, _selection, new PresetStandIn(), _editor.HistoryFreezer, _editor.ProgramInfo,
                                   _editor.PropertiesPanel, _setters);

        /// <summary>The blend mode as the panel's visual part hands it each UpdateUI.</summary>
        private BlendModeViewModel JoinedBlendMode()
        {
            // The clip's own blend mode effect: Over, not inverted, at full intensity. A later
            // revert is expected to bring back Over, and an intensity of 1.0 is shown as 100.
            _editor.PropertiesPanel.AddEffect(EffectCollections.BlendModeDef, (PropertyType.BlendMode, (int)Modes.Over), (PropertyType.Invert, 0),
                                              (PropertyType.Intensity, 1.0));
            var blendMode = CreateBlendMode();
            // Forwards each update in four calls. Int properties come from EffectArgs, while the
            // double, revertable and indeterminate properties come straight from the event
            // arguments.
            _editor.PropertiesPanel.UpdateUI += (s, e) =>
            {
                blendMode.UpdateIntProperties(e.EffectArgs.IntProperties);
                blendMode.UpdateDoubleProperties(e.DoubleProperties);
                blendMode.UpdateRevertableProperties(e.RevertableProperties);
                blendMode.UpdateIndeterminateProperties(e.IndeterminateProperties);
            };
            return blendMode;
        }

        /// <summary>
        /// Yields null when nothing is chosen, or when the chosen item is not a BlendMode, such as
        /// a Separator.
        /// </summary>
        private static Modes? Shown(BlendModeViewModel blendMode) => (blendMode.BlendMode as WPFCommonFiles.BlendMode.BlendMode)?.Mode;

        [Fact]
        public void ChosenBlendModeIsShownBackAndARevertShowsTheClipsOwn()
        {
            var blendMode = JoinedBlendMode();
            // A second medium carries the same effect with no values of its own, so that a
            // SeveralMedia selection has two media to merge.
            var other = new EditorMedium();
            other.Effects.Add(EffectCollections.BlendModeDef);
            _editor.Selection.OtherMedia.Add(other);
            _editor.Selection.Select(SelectionKind.VideoClip);
            // Selecting the clip raises UpdateUI, which fills the view model from the values set
            // up in JoinedBlendMode.
            Assert.Equal(Modes.Over, Shown(blendMode));
            Assert.Equal(100, blendMode.Intensity);

            blendMode.BlendMode = blendMode.BlendModes.OfType<WPFCommonFiles.BlendMode.BlendMode>().First(b => b.Mode == Modes.Multiply);
            blendMode.Invert = true;
            // The clip now has invert on and the other medium has no invert value, so across both
            // media Invert is shown as indeterminate (null).
            _editor.Selection.Select(SelectionKind.SeveralMedia);
            Assert.Null(blendMode.Invert);
            // Back on the single clip, the chosen Multiply and the invert come back from the
            // editor, and both properties are flagged revertable.
            _editor.Selection.Select(SelectionKind.VideoClip);
            Assert.True(blendMode.Invert);
            Assert.Equal(Modes.Multiply, Shown(blendMode));
            Assert.True(blendMode.IsBlendModeRevertable && blendMode.IsInvertRevertable);

            // A Separator is not a mode, so choosing it leaves Multiply shown.
            blendMode.BlendMode = new WPFCommonFiles.BlendMode.Separator();
            Assert.Equal(Modes.Multiply, Shown(blendMode));
            // Reverting the mode brings back the clip's Over but leaves Invert untouched, because
            // each revert covers one property.
            blendMode.RevertModeCommand.Execute(null);
            Assert.Equal(Modes.Over, Shown(blendMode));
            Assert.False(blendMode.IsBlendModeRevertable);
            Assert.True(blendMode.Invert);
        }

        [Fact]
        public void SeveralMediaWithTwoBlendModesShowNoneUntilOneIsChosenForAll()
        {
            var blendMode = JoinedBlendMode();
            var other = new EditorMedium();
            other.Effects.Add(EffectCollections.BlendModeDef);
            // The other medium has its own Multiply, so the two media disagree on the mode.
            other.Values[PropertyType.BlendMode] = (int)Modes.Multiply;
            _editor.Selection.OtherMedia.Add(other);
            _editor.Selection.Select(SelectionKind.SeveralMedia);
            // Mixed modes are shown as no choice at all, yet they still count as revertable.
            Assert.Null(blendMode.BlendMode);
            Assert.True(blendMode.IsBlendModeRevertable);

            // With several media selected, choosing Darken writes it to every medium, which the
            // next line checks on the other one.
            blendMode.BlendMode = blendMode.BlendModes.OfType<WPFCommonFiles.BlendMode.BlendMode>().First(b => b.Mode == Modes.Darken);
            Assert.Equal((int)Modes.Darken, other.Values[PropertyType.BlendMode]);
            Assert.Equal(Modes.Darken, Shown(blendMode));
            // The revert removes the other medium's BlendMode entry rather than writing a value
            // back, which leaves its Values empty. The shown mode then falls back to the clip's
            // Over.
            blendMode.RevertModeCommand.Execute(null);
            Assert.Empty(other.Values);
            Assert.Equal(Modes.Over, Shown(blendMode));
        }

        [Fact]
        public void LivePreviewSendsTheModeButKeepsTheViewStill()
        {
            var blendMode = CreateBlendMode();
            var raised = new List<string>();
            blendMode.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            blendMode.IsLivePreviewActive = true;
            // The preview writes Darken into the panel's values but raises no BlendMode change, so
            // the view's chosen item stays where it was.
            blendMode.RunLivePreview(blendMode.BlendModes.OfType<WPFCommonFiles.BlendMode.BlendMode>().First(b => b.Mode == Modes.Darken));
            Assert.Equal((int)Modes.Darken, Values[PropertyType.BlendMode]);
            Assert.DoesNotContain("BlendMode", raised);

            var updates = 0;
            _editor.PropertiesPanel.UpdateUI += (s, e) => updates++;
            // SyncLiveProperties then asks for exactly one UpdateUI, which is what brings the view
            // back in line with what the editor holds.
            blendMode.SyncLiveProperties();
            Assert.Equal(1, updates);
        }

        /// <summary>
        /// The string names the effect whose blending range keys are used, and the tests read the
        /// LutEffect keys. hasIntensity decides whether the inner pointers' intensity can change.
        /// </summary>
        private BlendingRangeViewModel CreateBlendingRange(bool hasIntensity) =>
            new BlendingRangeViewModel("LutEffect", _editor.PropertiesPanel, _setters, _editor.ProgramInfo, _editor.HistoryFreezer, hasIntensity);

        [Fact]
        public void BlendingRangePresetSetsChannelAndPointersAndIsFoundAgain()
        {
            var range = CreateBlendingRange(true);
            var redWide = range.Presets.OfType<BlendingRangePreset>().First(p => p.Channel == Channel.Red && p.Range == WPFCommonFiles.BlendingRange.Range.Wide);
            // Choosing a preset writes its channel and its brightness fractions straight into the
            // panel's values.
            range.Preset = redWide;
            Assert.Equal((int)Channel.Red, Values[PropertyType.LutEffectBlendingRangeChannel]);
            Assert.Equal(redWide.ShadowEnd, Values[PropertyType.LutEffectBlendingRangeShadowEnd]);
            Assert.Equal(redWide.HighlightStart, Values[PropertyType.LutEffectBlendingRangeHighlightStart]);

            // Clears the preset, then feeds back the same channel and all four brightness values.
            // This lets UpdatePreset find the matching preset by value.
            range.SetPresetNull();
            range.UpdateChannelParameter((int)Channel.Red);
            range.UpdateBrightnessParameter(PropertyType.LutEffectBlendingRangeShadowStart, redWide.ShadowStart);
            range.UpdateBrightnessParameter(PropertyType.LutEffectBlendingRangeShadowEnd, redWide.ShadowEnd);
            range.UpdateBrightnessParameter(PropertyType.LutEffectBlendingRangeHighlightStart, redWide.HighlightStart);
            range.UpdateBrightnessParameter(PropertyType.LutEffectBlendingRangeHighlightEnd, redWide.HighlightEnd);
            range.UpdatePreset();
            // The preset found is the same instance from Presets, not an equal copy.
            Assert.Same(redWide, range.Preset);
            // Pointers show brightness as a percentage, so a stored fraction of 0.4 shows as 40.
            Assert.Equal(redWide.ShadowEnd * 100, range.Pointers.ElementAt(1).Brightness);

            // Changing a single value, the highlight end to 0.42, means no preset matches any
            // more, so Preset becomes null.
            range.UpdateBrightnessParameter(PropertyType.LutEffectBlendingRangeHighlightEnd, 0.42);
            range.UpdatePreset();
            Assert.Null(range.Preset);
        }

        [Fact]
        public void OnlyTheInnerPointersFollowTheIntensity()
        {
            var range = CreateBlendingRange(true);
            var pointers = range.Pointers.ToList();
            // There are four pointers, and only the inner two carry intensity; the outer two stay
            // at 0.
            Assert.Equal(new[] { false, true, true, false }, pointers.Select(p => p.CanChangeIntensity));
            // The pointers are linked: the first one's buddy is the second, and the last one's
            // next wraps round to the first.
            Assert.Same(pointers[1], pointers[0].BuddyPointer);
            Assert.Same(pointers[0], pointers[3].NextPointer);

            // An intensity of 60 moves both inner pointers to 60 and is sent to the editor as the
            // fraction 60 / 100 = 0.6.
            range.UpdateIntensityParameter(60);
            Assert.Equal(new[] { 0d, 60, 60, 0 }, pointers.Select(p => p.Intensity));
            Assert.Equal(0.6, Values[PropertyType.LutIntensity]);

            // Without intensity, the inner pointers are fixed at 100, so setting one of them to 30
            // is ignored.
            var locked = CreateBlendingRange(false).Pointers.ToList();
            locked[1].Intensity = 30;
            Assert.Equal(new[] { 0d, 100, 100, 0 }, locked.Select(p => p.Intensity));
        }

        [Fact]
        public void PointerBrightnessIsSentAsAFractionAndRevertsInPairs()
        {
            var range = CreateBlendingRange(true);
            // A brightness of 40 on the second pointer (shadow end) is written as 40 / 100 = 0.4.
            range.Pointers.First().Brightness = 20;
            range.Pointers.ElementAt(1).Brightness = 40;
            Assert.Equal(0.4, Values[PropertyType.LutEffectBlendingRangeShadowEnd]);

            // Reverting the shadow end also clears the shadow start: the pair reverts together and
            // leaves neither key in Values.
            range.RevertShadowEndCommand.Execute(null);
            Assert.False(Values.ContainsKey(PropertyType.LutEffectBlendingRangeShadowStart));
            Assert.False(Values.ContainsKey(PropertyType.LutEffectBlendingRangeShadowEnd));

            // A revertable highlight end makes the preset revertable, but not an unrelated pointer
            // such as shadow start.
            range.UpdateRevertableProperties(new[] { PropertyType.LutEffectBlendingRangeHighlightEnd });
            Assert.True(range.IsPresetRevertable);
            Assert.False(range.IsShadowStartRevertable);
        }

        /// <summary>
        /// The view model gets its own PropertyReverter, built over the same panel and setters as
        /// the rest.
        /// </summary>
        private FreezeRegionViewModel CreateFreezeRegion() =>
            new FreezeRegionViewModel(_modifier, _selection, _editor.HistoryFreezer, new PresetStandIn(), new ColorPickerStateViewModel(),
                                      new ThemeColorPaletteFactory(), new PropertyReverter(_editor.PropertiesPanel, _setters), _editor.PropertiesPanel, _setters);

        [Fact]
        public void FreezeRegionSettingsAreShownBackAndRevertAllShowsTheClipsOwn()
        {
            // The clip's own freeze region: oval, not inverted, no freeze end frame, opacity 1.0,
            // and no rotation, corner radius or blend.
            _editor.PropertiesPanel.AddEffect(EffectCollections.FreezeRegionDef, (PropertyType.FreezeRegionIntRect, (int)Shapes.Oval),
                                              (PropertyType.FreezeRegionIntInvert, 0), (PropertyType.FreezeRegionIntFreezeEndFrame, 0),
                                              (PropertyType.FreezeRegionDoubleOpacity, 1.0), (PropertyType.FreezeRegionDoubleRotation, 0.0),
                                              (PropertyType.FreezeRegionDoubleRectRadius, 0.0), (PropertyType.FreezeRegionDoubleBlend, 0.0));
            var freeze = CreateFreezeRegion();
            // Indeterminate properties are not forwarded here; the test calls
            // UpdateIndeterminateProperties itself at the end.
            _editor.PropertiesPanel.UpdateUI += (s, e) =>
            {
                freeze.UpdateIntProperties(e.EffectArgs.IntProperties);
                freeze.UpdateDoubleProperties(e.DoubleProperties);
                freeze.UpdateRevertableProperties(e.RevertableProperties);
            };
            _editor.Selection.Select(SelectionKind.VideoClip);
            freeze.Shape = Shapes.Rectangle;
            freeze.Opacity = 75;
            freeze.Rotation = 90;
            freeze.FreezeEndFrame = true;
            // A rectangle allows a corner radius.
            Assert.True(freeze.CanChangeCornerRadius);
            // Rotation is shown in degrees and sent in radians, so 90 becomes π/2. The 10 asks for
            // agreement to ten decimal places.
            Assert.Equal(Math.PI / 2, (double)Values[PropertyType.FreezeRegionDoubleRotation], 10);
            // Read back through UpdateUI, the degrees are rounded to six places, because the
            // radian round trip need not give exactly 90.
            Assert.Equal((90.0, 75.0), (Math.Round(freeze.Rotation, 6), freeze.Opacity));
            Assert.True(freeze.IsShapeRevertable && freeze.IsFreezeEndFrameRevertable);

            // Ease-in is not among the settings that RevertAll restores. Shape, opacity and end
            // frame go back to the clip's own values, but the 0.5 ease-in stays stored under the
            // effect's name.
            freeze.EaseIn = 0.5;
            freeze.RevertAllCommand.Execute(null);
            Assert.Equal((Shapes.Oval, 100.0, false), (freeze.Shape, freeze.Opacity, freeze.FreezeEndFrame));
            Assert.False(freeze.IsShapeRevertable || freeze.IsOpacityRevertable);
            Assert.Equal(0.5, _editor.PropertiesPanel.EaseIn["FreezeRegion"]);

            // When the shape is indeterminate across the selection it shows as None, and with no
            // shape known the corner radius is locked.
            freeze.UpdateIndeterminateProperties(new[] { PropertyType.FreezeRegionIntRect });
            Assert.Equal(Shapes.None, freeze.Shape);
            Assert.False(freeze.CanChangeCornerRadius);
        }

        [Fact]
        public void BypassFlipsInTheEditorAndIsReadBack()
        {
            var removal = new BackgroundRemovalViewModel(_modifier, _selection, _editor.PropertiesPanel);
            var bypass = removal.BypassableEffectViewModel;
            // The command only changes the editor. IsBypassed stays false until UpdateIsBypassed
            // reads the state back, and a second command followed by a read returns it to false.
            bypass.SetBypassAttributeValuesCommand.Execute(null);
            Assert.False(bypass.IsBypassed);

            bypass.UpdateIsBypassed();
            Assert.True(bypass.IsBypassed);
            bypass.SetBypassAttributeValuesCommand.Execute(null);
            bypass.UpdateIsBypassed();
            Assert.False(bypass.IsBypassed);
        }

        /// <summary>
        /// Creates a builtin folder holding one Warm.cube, names a user folder without creating it,
        /// and wires the populator, importer and remover to those two folders. choose is given to
        /// the remover to pick among the offered files, and the returned dialog lets a test set
        /// which files the import dialog answers with.
        /// </summary>
        private (LUTViewModel Lut, FileDialogAnswer Dialog, string UserFolder) CreateLut(Func<IReadOnlyList<LUTFileSource>, IEnumerable<LUTFileSource>> choose)
        {
            var builtIn = Path.Combine(_folder, "builtin");
            var user = Path.Combine(_folder, "user");
            Directory.CreateDirectory(builtIn);
            File.WriteAllText(Path.Combine(builtIn, "Warm.cube"), "LUT_3D_SIZE 2");
            var dialog = new FileDialogAnswer();
            var populator = new LUTFileSourcePopulator(new DirectoryWrap(), builtIn, user);
            var lut = new LUTViewModel(_modifier, _selection, new PresetStandIn(), _editor.HistoryFreezer, _editor.ProgramInfo,
                                       _editor.PropertiesPanel, _setters, populator,
                                       new LUTFileImporter(new FileWrap(), new DirectoryWrap(), dialog, _events, user), _events,
                                       new LUTFileRemover(new FileWrap(), populator, choose));
            return (lut, dialog, user);
        }

        [Fact]
        public void LutFilesArePickedImportedAndRemoved()
        {
            // The remover is told to take only the first file it is offered.
            var (lut, dialog, user) = CreateLut(files => files.Take(1));
            Assert.Equal(new[] { "Warm" }, lut.Sources.OfType<LUTFileSource>().Select(s => s.DisplayName));
            var import = lut.Sources.OfType<LUTCommandSource>().First().Command;
            var remove = lut.Sources.OfType<LUTCommandSource>().Last().Command;
            // With only the built-in Warm present, remove cannot run.
            Assert.False(remove.CanExecute(null));

            var outside = Path.Combine(_folder, "Cold.cube");
            File.WriteAllText(outside, "LUT_3D_SIZE 2");
            File.WriteAllText(Path.Combine(_folder, "notes.txt"), "not a LUT");
            // Both files are offered. The import copies the .cube into the user folder and skips
            // the .txt, and the list then shows Cold after Warm.
            dialog.FilesToChoose = new[] { outside, Path.Combine(_folder, "notes.txt") };
            import.Execute(null);
            Assert.True(File.Exists(Path.Combine(user, "Cold.cube")));
            Assert.False(File.Exists(Path.Combine(user, "notes.txt")));
            Assert.Equal(new[] { "Warm", "Cold" }, lut.Sources.OfType<LUTFileSource>().Select(s => s.DisplayName));

            // Choosing the imported file by its path shows it by name and writes the full path to
            // the panel.
            lut.UpdateFileSource(Path.Combine(user, "Cold.cube"));
            Assert.Equal("Cold", lut.Source.DisplayName);
            Assert.Equal(Path.Combine(user, "Cold.cube"), Values[PropertyType.LutFileName]);

            // The remover takes the first user file offered, Cold, and deletes it from disk. It
            // also drops Cold from the list, and because Cold was the chosen source, the source is
            // cleared too.
            lut.Sources.OfType<LUTCommandSource>().Last().Command.Execute(null);
            Assert.False(File.Exists(Path.Combine(user, "Cold.cube")));
            Assert.Equal(new[] { "Warm" }, lut.Sources.OfType<LUTFileSource>().Select(s => s.DisplayName));
            Assert.Null(lut.Source);
        }

        [Fact]
        public void LutFileThatIsGoneShowsItsNameAsMissing()
        {
            var (lut, _, _) = CreateLut(files => files);
            // A path that is not in the list is shown as missing under its file name without the
            // extension, and no source is chosen.
            lut.UpdateFileSource(Path.Combine("elsewhere", "Faded.cube"));
            Assert.True(lut.IsSourceMissing);
            Assert.Equal("Faded", lut.MissingSourceName);
            Assert.Null(lut.Source);

            // Intensity still works on a missing file and is sent as 75 / 100.
            lut.Intensity = 75;
            Assert.Equal(0.75, Values[PropertyType.LutIntensity]);
        }

        [Fact]
        public void DynamicEffectPropertiesAreShownBackRevertibleAndReverted()
        {
            // A described effect with two dynamic properties, a number and a switch, both at their
            // defaults.
            var def = new PropertiesEffectDef
            {
                ModelName = "Blinds",
                Properties = { new DynamicProperty { Name = "NumBlinds", DefaultValue = 8.0, Value = 8.0 }, new DynamicProperty { Name = "Shadow", DefaultValue = true, Value = true } }
            };
            // Added to the panel's effects so that the selection reports it in EffectsInSelection.
            _editor.PropertiesPanel.Effects.Add(def);
            var factory = new DynamicEffectViewModelFactory(_editor.PropertiesPanel, _selection, _editor.HistoryFreezer, _modifier,
                                                            new ColorPickerStateViewModel(), _setters, new PresetStandIn(), new ThemeColorPaletteFactory());
            var effect = factory.Create(def);
            // As the panel's visual part hands each UpdateUI to the dynamic effects of the selection.
            _editor.PropertiesPanel.UpdateUI += (s, e) =>
            {
                foreach (var described in e.EffectSelectionArgs.EffectsInSelection.OfType<PropertiesEffectDef>())
                {
                    effect.UpdateProperties(described.Properties);
                    effect.UpdateEasingData(described.EasingData);
                }
            };
            _editor.Selection.Select(SelectionKind.VideoClip);
            // Fresh from the editor, no value differs from its default, so there is nothing to
            // revert.
            Assert.Equal(new[] { "NumBlinds", "Shadow" }, effect.Properties.Select(p => p.Name));
            Assert.False(effect.RevertEffectPropertiesCommand.CanExecute(null));

            effect.Properties[0].Value = 12.0;
            effect.Properties[1].Value = false;
            // Selecting away and back shows the changed values reached the editor: they return
            // through UpdateUI, and each one now differs from its default.
            _editor.Selection.Select(SelectionKind.AudioClip);
            _editor.Selection.Select(SelectionKind.VideoClip);
            Assert.Equal(new object[] { 12.0, false }, effect.Properties.Select(p => p.Value));
            Assert.True(effect.Properties.All(p => p.IsRevertible));

            // Reverting one property sets it back to its default of 8.0.
            effect.Properties[0].RevertPropertyCommand.Execute(null);
            Assert.Equal(8.0, effect.Properties[0].Value);
            Assert.False(effect.Properties[0].IsRevertible);
            // RevertEffectProperties resets the properties but not the ease-in, which stays
            // revertible until its own revert runs.
            effect.EaseIn = 1;
            effect.RevertEffectPropertiesCommand.Execute(null);
            Assert.Equal(true, effect.Properties[1].Value);
            Assert.False(effect.Properties[1].IsRevertible);
            Assert.True(effect.IsEaseInRevertible);
            effect.RevertEaseInCommand.Execute(null);
            Assert.False(effect.HasRevertibleProperties);
        }
    }
}
