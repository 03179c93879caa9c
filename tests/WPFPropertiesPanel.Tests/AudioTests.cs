/*
 * Tests the audio part of the properties panel against the Editor from EditorHost. The constructor
 * seeds the panel with a compression effect, a noise removal effect and one transition, and copies
 * those effects onto the music clip. It also fills the editor's transition list, then builds one
 * selection state and the audio, compression, noise removal and transitions view models over the
 * same panel. Most tests first call JoinLikeTheExample, so that panel updates reach those view
 * models; a few drive a view model on its own. Assertions read back the panel's properties, the
 * music clip's value dictionary and the history freezer's undo steps.
 */
using System.Collections.Generic;
using System.Linq;
using EditorHost;
using FeatureSwitching;
using InteropDependencies.Effects;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;
using Prism.Events;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Events;
using WPFCommonFiles.Transitions.Data;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFPropertiesPanel.ViewModel.AudioEffects;
using WPFPropertiesPanel.ViewModel.Transitions;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>The audio, its effects and the transitions, as the example creates them with the editor stand-in.</summary>
    public class AudioTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every field here starts
        /// fresh and no test sees another's edits.
        /// </summary>
        private readonly Editor _editor = new Editor();
        /// <summary>
        /// The same aggregator goes to the selection state and the audio view model, so an event
        /// published on it in a test reaches the audio view model.
        /// </summary>
        private readonly EventAggregator _events = new EventAggregator();
        /// <summary>
        /// One selection state shared by all four view models, so a selection change made through
        /// the editor shows in each of them.
        /// </summary>
        private readonly TimelineSelectionState _selection;
        /// <summary>
        /// Built on the editor's edit-all-animations state; the compression, noise removal and
        /// emphasize view models write their values through it.
        /// </summary>
        private readonly GetPropertySetterProvider _setters;
        private readonly AudioPropertiesViewModel _audio;
        private readonly AudioCompressionViewModel _compression;
        private readonly NoiseRemovalViewModel _noise;
        private readonly TransitionsViewModel _transitions;

        public AudioTests()
        {
            // These values (ratio 10, threshold -20, gain 9) are what the compression revert tests
            // expect to see again once the music clip's own values are removed.
            Panel.AddEffect(EffectCollections.AudioCompressionDef, (PropertyType.CompressionRatio, 10.0), (PropertyType.CompressionThreshold, -20.0),
                            (PropertyType.CompressionGain, 9.0));
            // Sensitivity 50 and training type "default" are what the noise removal test reads
            // back after its reverts.
            Panel.AddEffect(EffectCollections.NoiseRemovalDef, (PropertyType.NoiseRemovalSensitivity, 50.0), (PropertyType.NoiseRemovalTrainingType, "default"));
            // The music clip gets the panel's effects as well; its own values start empty, so it
            // shows the effect values until a test sets one.
            _editor.Selection.AudioClip.Effects.AddRange(Panel.Effects);
            Panel.AddTransition("Fade", true);
            // Four kinds in three categories, with Fades holding two; the transition test expects
            // the categories in another order than listed here, but the two Fades kinds in this
            // order.
            _editor.Transitions.Transitions.AddRange(new[]
            {
                new Transition { Name = "Fade", DisplayName = "Fade", Category = TransitionCategory.Fades },
                new Transition { Name = "FadeThroughBlack", DisplayName = "Fade Through Black", Category = TransitionCategory.Fades },
                new Transition { Name = "Wipe", DisplayName = "Wipe", Category = TransitionCategory.Wipes },
                new Transition { Name = "CubeRotate", DisplayName = "Cube Rotate", Category = TransitionCategory.ThreeD }
            });
            _selection = new TimelineSelectionState(new CalloutSelectionStateViewModel(), Panel, _events);
            _setters = new GetPropertySetterProvider(_editor.EditAllAnimations);
            // The audio view model takes the editor's Audiate, gate, URL launcher, interop,
            // feature switches and edition, which the Audiate tests set and read back.
            _audio = new AudioPropertiesViewModel(Panel, _editor.Audiate, _selection, _editor.AudiateGate, _editor.UrlLauncher, _editor.Interop,
                                                  _events, _editor.Features, _editor.Edition);
            // The compression view model shares the history freezer with the editor, so the preset
            // test can count undo steps on it.
            _compression = new AudioCompressionViewModel(Panel, _setters, new EffectModifier(Panel), _selection, new ThemeColorPaletteFactory(),
                                                         new ColorPickerStateViewModel(), _editor.HistoryFreezer, new PresetStandIn());
            _noise = new NoiseRemovalViewModel(Panel, _setters);
            _transitions = CreateTransitions();
        }

        /// <summary>
        /// Every view model and test uses this one panel object, so a value written by a view model
        /// can be read straight back here.
        /// </summary>
        private EditorPropertiesPanel Panel => _editor.PropertiesPanel;
        /// <summary>The values set on the music clip, which AudioClip selects.</summary>
        private Dictionary<PropertyType, object> Music => _editor.Selection.AudioClip.Values;

        /// <summary>
        /// Gets the same panel, selection state and history freezer as the other view models.
        /// </summary>
        private TransitionsViewModel CreateTransitions() =>
            new TransitionsViewModel(Panel, _selection, _editor.Transitions, _editor.HistoryFreezer, new ColorPickerStateViewModel(), new ThemeColorPaletteFactory());

        /// <summary>The panel as the example joins it: each UpdateUI hands the editor's state to the audio view models.</summary>
        private void JoinLikeTheExample()
        {
            // The instance is thrown away; what matters is that it is built with these view models
            // set, which joins them to the panel's updates.
            _ = new PropertiesPanelViewModel(Panel, _editor.ProgramInfo, _editor.UrlLauncher, _editor.Interop)
            {
                TimelineSelectionState = _selection, CalloutSelectionState = new CalloutSelectionStateViewModel(),
                SelectedTabManager = new SelectedTabManager(_selection, new AvailableTabsState()),
                AudioProperties = _audio, AudioCompression = _compression, NoiseRemoval = _noise, Transitions = _transitions
            };
            // Selecting the audio clip updates the panel, so the view models show the music clip's
            // values before the test body runs.
            _editor.Selection.Select(SelectionKind.AudioClip);
        }

        [Fact]
        public void VolumeIsShownInPercentSentAsGainAndReverted()
        {
            JoinLikeTheExample();
            // Volume is shown in percent and sent as a gain factor: 150 percent becomes gain 1.5,
            // and 100 percent matches gain 1.0.
            _audio.Volume = 150;
            Assert.Equal(1.5, Panel.Gain);
            Assert.True(_audio.ShowAudioVolumeRevertButton);

            // Revert puts the gain back to 1.0 and the volume to 100, and hides the revert button.
            _audio.RevertAudioVolumeCommand.Execute(null);
            Assert.Equal(1.0, Panel.Gain);
            Assert.Equal(100, _audio.Volume);
            Assert.False(_audio.ShowAudioVolumeRevertButton);

            // A volume of 100.4 does not show the revert button, so a value this close to 100
            // counts as unchanged.
            _audio.Volume = 100.4;
            Assert.False(_audio.ShowAudioVolumeRevertButton);
        }

        [Fact]
        public void MixToMonoSendsOnlyADecidedValueAndShowsMixedWhereTheMediaDiffer()
        {
            JoinLikeTheExample();
            // Null after true is not sent: the panel keeps the last decided value.
            _audio.MixToMono = true;
            _audio.MixToMono = null;
            Assert.True(Panel.MixToMono);

            // Mono is on for the music clip only: several media show it mixed, and a decided value reaches them all.
            _editor.Selection.OtherMedia.Add(_editor.Selection.AudioClip);
            _editor.Selection.Select(SelectionKind.SeveralMedia);
            Assert.Null(_audio.MixToMono);
            // A decided false is sent for the whole selection and read back as false.
            _audio.MixToMono = false;
            Assert.False(_audio.MixToMono);
        }

        [Fact]
        public void LoudnessNormalizationOnlyWhereTheEditorAllowsIt()
        {
            JoinLikeTheExample();
            // The panel starts as not normalizable, so setting the flag neither reaches the panel
            // nor is kept by the view model.
            Assert.False(_audio.CanApplyLoudnessNormalization);
            _audio.ShouldApplyLoudnessNormalization = true;
            Assert.False(Panel.ShouldApplyLoudnessNormalization);
            Assert.False(_audio.ShouldApplyLoudnessNormalization);

            // Once the panel allows normalization, the same setting reaches it.
            Panel.IsLoudnessNormalizable = true;
            Assert.True(_audio.CanApplyLoudnessNormalization);
            _audio.ShouldApplyLoudnessNormalization = true;
            Assert.True(Panel.ShouldApplyLoudnessNormalization);
            // On the video clip the flag reads false again, so the value shown is the selected
            // clip's own.
            _editor.Selection.Select(SelectionKind.VideoClip);
            Assert.False(_audio.ShouldApplyLoudnessNormalization);
        }

        [Fact]
        public void CompressionPresetSetsTheThreeValuesInOneUndoStep()
        {
            JoinLikeTheExample();
            // The music clip has no values of its own at this point; the presets are listed with
            // Custom first, then High, Medium and Low.
            Assert.Empty(Music);
            Assert.Equal(new[] { VariationPresets.Custom, VariationPresets.High, VariationPresets.Medium, VariationPresets.Low },
                         _compression.VolumeVariations.Select(v => v.Preset));
            // Undo steps are counted before the preset is chosen, to check that its three writes
            // make one step.
            var undoSteps = _editor.HistoryFreezer.UndoSteps.Count;

            // High writes ratio 20, threshold -30 and gain 19, adds exactly one undo step, and
            // leaves the freezer not editing, so the three writes form one grouped edit.
            _compression.VariationPreset = VariationPresets.High;
            Assert.Equal(20.0, Music[PropertyType.CompressionRatio]);
            Assert.Equal(-30.0, Music[PropertyType.CompressionThreshold]);
            Assert.Equal(19.0, Music[PropertyType.CompressionGain]);
            Assert.Equal(undoSteps + 1, _editor.HistoryFreezer.UndoSteps.Count);
            Assert.False(_editor.HistoryFreezer.IsEditing);
            // While a named preset is chosen its values can't be edited.
            Assert.False(_compression.IsVariationPresetEditable);

            // Switching to Custom makes the values editable and keeps the three High values in
            // place.
            _compression.VariationPreset = VariationPresets.Custom;
            Assert.True(_compression.IsVariationPresetEditable);
            Assert.Equal(3, Music.Count);
        }

        [Fact]
        public void CompressionRevertsShowTheEditorDefaults()
        {
            JoinLikeTheExample();
            // Custom is chosen first so the ratio can be edited.
            _compression.VariationPreset = VariationPresets.Custom;
            _compression.Ratio = 15;
            Assert.True(_compression.IsRatioRevertable);

            // Revert removes the ratio key from the clip instead of writing 10; the 10 shown then
            // comes from the effect defaults.
            _compression.RevertRatioCommand.Execute(null);
            Assert.False(Music.ContainsKey(PropertyType.CompressionRatio));
            Assert.Equal(10, _compression.Ratio);
            Assert.False(_compression.IsRatioRevertable);

            // RevertAll removes every compression value from the clip, and threshold and gain show
            // -20 and 9 again.
            _compression.Threshold = -30;
            _compression.Gain = 19;
            _compression.RevertAllCommand.Execute(null);
            Assert.Empty(Music);
            Assert.Equal(-20, _compression.Threshold);
            Assert.Equal(9, _compression.Gain);
            Assert.False(_compression.IsGainRevertable);
        }

        [Fact]
        public void TheMatchingPresetIsFoundUnlessCustomIsChosen()
        {
            // No join here. Setting the values and then calling UpdateVariationPreset adds no undo
            // step, so finding the matching preset is not itself an edit.
            _compression.Clear();
            var undoSteps = _editor.HistoryFreezer.UndoSteps.Count;
            _compression.Ratio = 20;
            _compression.Threshold = -30;
            _compression.Gain = 19;
            // Ratio 20, threshold -30 and gain 19 are exactly High's values.
            _compression.UpdateVariationPreset();
            Assert.Equal(VariationPresets.High, _compression.VariationPreset);
            Assert.Equal(undoSteps, _editor.HistoryFreezer.UndoSteps.Count);

            // Ratio 5, threshold -15 and gain 3 are Low's values.
            _compression.Ratio = 5;
            _compression.Threshold = -15;
            _compression.Gain = 3;
            _compression.UpdateVariationPreset();
            Assert.Equal(VariationPresets.Low, _compression.VariationPreset);

            // Gain 4 matches no preset, so Custom is chosen; putting gain back to 3 then keeps
            // Custom, since the search does not leave Custom once it is chosen.
            _compression.Gain = 4;
            _compression.UpdateVariationPreset();
            Assert.Equal(VariationPresets.Custom, _compression.VariationPreset);
            _compression.Gain = 3;
            _compression.UpdateVariationPreset();
            Assert.Equal(VariationPresets.Custom, _compression.VariationPreset);
        }

        [Fact]
        public void EmphasizeAmountAndRampsReachTheEditor()
        {
            // Emphasize is built without the join; each setter writes straight into the panel's
            // value table, and the ramp position is stored as the enum's int.
            var emphasize = new AudioEmphasizeViewModel(Panel, _setters);
            emphasize.EmphasizeAmount = 60;
            emphasize.RampInTime = 0.5;
            emphasize.RampOutTime = 1.5;
            emphasize.CurrentRampValue = (int)RampPosition.Inside;
            Assert.Equal(60.0, Panel.Values[PropertyType.EmphasizeAmount]);
            Assert.Equal(0.5, Panel.Values[PropertyType.EmphasizeRampInTime]);
            Assert.Equal(1.5, Panel.Values[PropertyType.EmphasizeRampOutTime]);
            Assert.Equal((int)RampPosition.Inside, Panel.Values[PropertyType.EmphasizeRampPosition]);
        }

        [Fact]
        public void TheMusicAndTheRecordingEachShowTheirOwnCompressionAndItsBypass()
        {
            JoinLikeTheExample();
            // Ratio 15 and a bypass are set while the music clip is selected.
            _compression.Ratio = 15;
            _compression.BypassableEffectViewModel.SetBypassAttributeValuesCommand.Execute(null);
            Assert.True(_compression.BypassableEffectViewModel.IsBypassed);
            // On the video clip the ratio shows the default 10, nothing to revert and no bypass;
            // back on the audio clip, 15 shows again, so each clip keeps its own values.
            _editor.Selection.Select(SelectionKind.VideoClip);
            Assert.Equal(10, _compression.Ratio);
            Assert.False(_compression.IsRatioRevertable);
            Assert.False(_compression.BypassableEffectViewModel.IsBypassed);
            _editor.Selection.Select(SelectionKind.AudioClip);
            Assert.Equal(15, _compression.Ratio);
        }

        [Fact]
        public void NoiseRemovalSettingsTrainingAndReverts()
        {
            JoinLikeTheExample();
            // Sensitivity and amount are stored on the music clip as doubles.
            _noise.Sensitivity = 40;
            _noise.Amount = 30;
            Assert.Equal(40.0, Music[PropertyType.NoiseRemovalSensitivity]);
            Assert.Equal(30.0, Music[PropertyType.NoiseRemovalAmount]);
            Assert.True(_noise.IsSensitivityRevertable);

            // Analyzed training stores the string "analyzed", which the view model shows as
            // NoiseTrainingType.Analyzed.
            _noise.AnalyzedTrainingCommand.Execute(null);
            Assert.Equal("analyzed", Music[PropertyType.NoiseRemovalTrainingType]);
            Assert.Equal(NoiseTrainingType.Analyzed, _noise.NoiseTrainingType);
            Assert.True(_noise.IsNoiseTrainingTypeRevertable);

            // This revert removes the training type key, so the view model shows Default and has
            // nothing left to revert.
            _noise.RevertAnalyzedTrainingCommand.Execute(null);
            Assert.False(Music.ContainsKey(PropertyType.NoiseRemovalTrainingType));
            Assert.Equal(NoiseTrainingType.Default, _noise.NoiseTrainingType);
            Assert.False(_noise.IsNoiseTrainingTypeRevertable);

            // RevertAll empties the clip's values, and sensitivity shows the default 50 again.
            _noise.RevertAllCommand.Execute(null);
            Assert.Empty(Music);
            Assert.Equal(50, _noise.Sensitivity);
        }

        [Fact]
        public void AudiateLinkNeedsTheEditionAndIsDroppedOnUnlink()
        {
            // No join here. Metadata alone does not allow interaction with Audiate; the edition
            // must also make the integration available.
            _editor.AudiateGate.AddAudiateMetaData();
            Assert.True(_audio.SingleSelectedMediaHasAudiateMetadata);
            Assert.False(_audio.CanInteractWithAudiate);
            _editor.Edition.IsAudiateIntegrationAvailable = true;
            Assert.True(_audio.CanInteractWithAudiate);

            // Unlinking drops the metadata and saves once through the interop.
            _audio.UnlinkFromAudiateCommand.Execute(null);
            Assert.False(_audio.SingleSelectedMediaHasAudiateMetadata);
            Assert.Equal(1, _editor.Interop.SaveCount);
            // Single media locking follows the feature switch as it changes.
            Assert.False(_audio.IsSingleMediaLockingOn);
            _editor.Features.Switches[FeatureSwitchNames.AudiateSyncSingleMediaLocking] = true;
            Assert.True(_audio.IsSingleMediaLockingOn);
        }

        [Fact]
        public void EditInAudiateTakesOneAudioClipNotBeingEdited()
        {
            // EditInAudiate needs the integration, a clip from the gate and an audio selection;
            // the request carries the clip's file name, its object id and false.
            _editor.Edition.IsAudiateIntegrationAvailable = true;
            _editor.AudiateGate.SelectedClip = new InteropDependencies.AudiateIntegration.AudiateEditInfo { FileName = "voice.wav", ObjectID = new ObjectId(7) };
            _selection.AudioMediaSelected = true;
            Assert.True(_audio.CanInteractWithAudiate);
            _audio.EditInAudiateCommand.Execute(null);
            Assert.Equal(("voice.wav", new ObjectId(7), false), _editor.Audiate.EditRequests.Single());

            var raised = new List<string>();
            // Property names raised from here on are collected to check the notice sent after the
            // link state event.
            _audio.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // After the gate reports editing, publishing the link state event makes the view model
            // raise IsEditingInAudiate and stop allowing interaction.
            _editor.AudiateGate.IsEditing = true;
            _events.GetEvent<AudiateLinkStateChangedEvent>().Publish(true);
            Assert.Contains("IsEditingInAudiate", raised);
            Assert.False(_audio.CanInteractWithAudiate);
            // Continuing launches Audiate once.
            _audio.ContinueInAudiateCommand.Execute(null);
            Assert.Equal(1, _editor.Audiate.LaunchCount);

            // With several items selected, EditInAudiate can't run; the help link opens the
            // AudiateIntegrationMore topic.
            _selection.Multiselect = true;
            Assert.False(_audio.EditInAudiateCommand.CanExecute(null));
            _audio.OpenAudiateHelpLinkCommand.Execute(null);
            Assert.Equal(HelpTopics.AudiateIntegrationMore, _editor.UrlLauncher.Opened.Single());
        }

        [Fact]
        public void TransitionKindIsChosenByCategoryAndCanBeChosenAgainAfterRemoval()
        {
            JoinLikeTheExample();
            // Selecting a transition shows the trimmed content check box; the categories come in
            // another order than the editor's list, but the Fades kinds keep theirs.
            _editor.Selection.Select(SelectionKind.Transition);
            Assert.True(_transitions.ShowUseTrimmedContentCheckBox);
            Assert.Equal(new[] { "Transition Cat 3D", "Transition Cat Fades", "Transition Cat Wipes" },
                         _transitions.TransitionCategoryOptions.Select(c => c.StringVal));
            // Index 1 is Fades in the order checked above.
            var fades = _transitions.TransitionCategoryOptions[1].TransitionKindOptions;
            Assert.Equal(new[] { "Fade", "Fade Through Black" }, fades.Select(k => k.StringVal));

            // Choosing a kind sends its Name, not its DisplayName.
            fades[1].SetTransitionKindSelectedCommand.Execute(null);
            Assert.Equal("FadeThroughBlack", Panel.TransitionName);
            // Removal counts one removed transition, clears the name and ends the transition
            // selection, which stays off when the transition kind is selected again; a kind option
            // held from before still sends its name.
            _transitions.RemoveTransitionsCommand.Execute(null);
            Assert.Equal(1, Panel.RemovedTransitionsCount);
            Assert.Null(Panel.TransitionName);
            Assert.False(_selection.TransitionSelected);
            _editor.Selection.Select(SelectionKind.Transition);
            Assert.False(_selection.TransitionSelected);
            fades[1].SetTransitionKindSelectedCommand.Execute(null);
            Assert.Equal("FadeThroughBlack", Panel.TransitionName);
        }

        [Fact]
        public void TransitionAttributesAreMergedByNameAndEditsReachTheEditor()
        {
            // No join here. Attributes are matched by name ignoring case: the first match keeps
            // its object and name and takes its value, so 0.4 wins over 0.9; new names are added
            // after it.
            _transitions.UpdateTransitionAttributes(new[] { new DynamicProperty { Name = "Softness", Value = 0.2 } });
            var softness = _transitions.Attributes.Single();
            // Editing the attribute object sends the new value to the panel's transition
            // attributes.
            softness.Value = 0.7;
            Assert.Equal(0.7, Panel.TransitionAttributes.Single().Value);

            _transitions.UpdateTransitionAttributes(new[]
            {
                new DynamicProperty { Name = "softness", Value = 0.4 }, new DynamicProperty { Name = "SOFTNESS", Value = 0.9 },
                new DynamicProperty { Name = "Border", Value = 1.0 }
            });
            Assert.Same(softness, _transitions.Attributes[0]);
            Assert.Equal(0.4, softness.Value);
            Assert.Equal(new[] { "Softness", "Border" }, _transitions.Attributes.Select(a => a.Name));

            // An empty list removes every attribute.
            _transitions.UpdateTransitionAttributes(new DynamicProperty[0]);
            Assert.Empty(_transitions.Attributes);
        }

        [Fact]
        public void ReverseStyleAndBypassReachTheEditor()
        {
            JoinLikeTheExample();
            // Null after true is not sent, so the panel keeps reversed on.
            _transitions.IsReversed = true;
            _transitions.IsReversed = null;
            Assert.True(Panel.TransitionReversed);
            _transitions.UseTrimmedContent = true;
            Assert.True(Panel.TransitionUseTrimmedContent);

            // The bypass command toggles: the first run bypasses the transition and the second
            // clears it.
            _transitions.SetBypassAttributeValuesCommand.Execute(null);
            Assert.True(Panel.TransitionBypassed);
            Assert.True(_transitions.IsBypassed);
            _transitions.SetBypassAttributeValuesCommand.Execute(null);
            Assert.False(Panel.TransitionBypassed);
        }
    }
}
