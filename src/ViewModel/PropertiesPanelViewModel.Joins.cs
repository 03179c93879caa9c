/*
 * Connects the properties panel to its section view models and spreads each UpdateUI's argument
 * groups across them. The editor sets the joined properties after it constructs the panel, so most
 * of them can be null for a while, and the update methods check those before use.
 * TimelineSelectionState, CalloutSelectionState and SelectedTabManager are written directly by
 * UpdateBasicProperties, so they have to be joined before a basic group arrives. The marker lists
 * and the quiz questions are rebuilt only when their contents differ, so existing items, and the
 * focus inside them, survive repeated updates. The quiz setters send changes to the editor, while
 * UpdateQuizProperties writes the fields directly so that the editor's own values are not sent
 * back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EditAllAnimations;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFPropertiesPanel.CursorPath;
using WPFPropertiesPanel.DeviceFrames;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Interfaces;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFPropertiesPanel.ViewModel.AudioEffects;
using WPFPropertiesPanel.ViewModel.Behaviors;
using WPFPropertiesPanel.ViewModel.Transitions;

namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// The panel's joins: the editor creates the panel first, then hands it the selection logic and the view models of
    /// its sections; on each UpdateUI the panel hands every group of the editor's state to the one that holds it. Also
    /// the members the other pieces call, and the quiz the panel owns.
    /// </summary>
    public partial class PropertiesPanelViewModel : IPropertiesPanelViewModel, IQuizInfoProvider, IColorPickerStateViewModel
    {
        #region Joined view models (the editor hands them in)
        /// <summary>
        /// The only joined member without a setter, so it is fixed once the panel is constructed.
        /// </summary>
        public IEditorInterop EditorGate { get; }
        /// <summary>
        /// UpdateBasicProperties and UpdateMarkerSelectionProperties write to it without a null
        /// check; Clear treats it as the sign that the panel has been joined.
        /// </summary>
        public TimelineSelectionState TimelineSelectionState { get; set; }
        public ICalloutSelectionStateViewModel CalloutSelectionState { get; set; }
        public IHeaderTitleViewModel HeaderTitleViewModel { get; set; }
        public PropertiesPanelViewChanger PropertiesPanelViewChanger { get; set; }
        /// <summary>
        /// DeleteEffectCommand reads this property on every get, so it has to be joined before the
        /// command is bound.
        /// </summary>
        public IEffectModifier EffectModifier { get; set; }
        public IEditAllAnimationsViewModel EditAllAnimationsViewModel { get; set; }
        /// <summary>
        /// EditAllAnimationsToggledCommand calls through this property without a null check.
        /// </summary>
        public EditAllAnimationsToggle EditAllAnimationsToggle { get; set; }
        public IPropertiesPanelVisualEffectsViewModel VisualEffects { get; set; }
        public IDeviceFramesViewModel DeviceFrames { get; set; }
        public IAudioPropertiesViewModel AudioProperties { get; set; }
        public IAudioCompressionViewModel AudioCompression { get; set; }
        public INoiseRemovalViewModel NoiseRemoval { get; set; }
        public IAudioEmphasizeViewModel AudioEmphasize { get; set; }
        public ITransitionsViewModel Transitions { get; set; }
        public ICursorSectionViewModel CursorSection { get; set; }
        /// <summary>
        /// Also serves as the sign that the callout view models have been joined:
        /// UpdateAnnotationProperties checks only this one.
        /// </summary>
        public IRemixShapeViewModel RemixShape { get; set; }
        public IRemixArrowAndLineViewModel RemixArrowAndLine { get; set; }
        public SketchMotionViewModel SketchMotion { get; set; }
        public SpotlightOrPixelateViewModel SpotlightOrPixelate { get; set; }
        public KeystrokeCalloutsViewModel KeystrokeCallouts { get; set; }
        public ICalloutTextViewModel CalloutText { get; set; }
        public IBehaviorsViewModel Behaviors { get; set; }

        private SelectedTabManager _selectedTabManager;
        /// <summary>Picks the tab; the panel's SelectedTabIndex is its index, and the audio tab turns audio editing on.</summary>
        public SelectedTabManager SelectedTabManager
        {
            get { return _selectedTabManager; }
            set
            {
                _selectedTabManager = value;
                _selectedTabManager.SelectedTabChanged += (sender, e) =>
                {
                    // Example: switching to the audio tab sets AudioEditingMode to true, and any
                    // other index sets it to false. SelectedTabIndex is re-announced so the view
                    // reads the manager's new index.
                    AudioEditingMode = e.SelectedTabIndex == (int)MediaTabType.AudioTab;
                    OnPropertyChanged("SelectedTabIndex");
                };
            }
        }
        #endregion

        #region Members the other pieces call
        /// <summary>
        /// Write-only forwarders for the UpdateUI handler. TransitionKind needs
        /// TimelineSelectionState to be joined; the others do nothing while their section is null.
        /// </summary>
        private string TransitionKind { set { TimelineSelectionState.TransitionName = value; } }
        private bool ShowUseTrimmedContentCheckBox { set { if (Transitions != null) Transitions.ShowUseTrimmedContentCheckBox = value; } }
        private bool? UseTrimmedContent { set { if (Transitions != null) Transitions.UseTrimmedContent = value; } }
        private bool IsDeviceFrameTypeIndeterminate { set { if (DeviceFrames != null) DeviceFrames.IsDeviceFrameTypeIndeterminate = value; } }
        private void SetDeviceFrame(string deviceFrameNameInModel) => DeviceFrames?.SetDeviceFrame(deviceFrameNameInModel);

        // Only the UpdateUI handler (PropertiesPanelViewModel.UpdateUI.cs) writes and reads these.
        private bool MultipleVisualEffectsSelected, MultipleVisualEffectsOnSelectedMedia, MultipleAudioEffectsSelected, MultipleAudioEffectsOnSelectedMedia,
                     ScaleRevertable, OpacityRevertable, PositionXRevertable, PositionYRevertable, PositionZRevertable, RotationXRevertable,
                     RotationYRevertable, RotationZRevertable, BasicRevertable;

        /// <summary>Removes an effect (its EffectDef is the parameter) from the selected media.</summary>
        public ICommand DeleteEffectCommand => EffectModifier.DeleteEffectCommand;

        /// <summary>The edit-all-animations buttons: the editor's mode, turned on (after the tip) or off. The buttons are told
        /// the mode after every click, also when it stays (a declined tip), so the clicked one shows it again.</summary>
        public ICommand EditAllAnimationsToggledCommand => _editAllAnimationsToggledCommand ?? (_editAllAnimationsToggledCommand = new RelayCommand(() =>
        {
            // Runs the toggle's own command, which may show the tip modally and leave the mode
            // unchanged when the tip is declined.
            EditAllAnimationsToggle.EditAllAnimationsToggledCommand.Execute(null);
            // Reads back whatever mode the toggle settled on, so the panel's flag matches the
            // editor's mode even when nothing changed.
            EditAllAnimations = EditAllAnimationsViewModel.EditAllAnimations;
            OnPropertyChanged("EditAllAnimations");
        }));

        /// <summary>The selected markers; each shows its frame once the editor has made it.</summary>
        public ObservableCollection<MarkerItem> SelectedMarkers => _SelectedMarkers;
        /// <summary>The markers of the timeline, which a quiz answer's feedback can jump to.</summary>
        public ObservableCollection<MarkerItem> Markers => _Markers;
        #endregion

        #region UpdateUI groups
        private void UpdateEffectProperties(VisualEffectEventArgs effectArgs)
        {
            VisualEffects?.UpdateEffectProperties(effectArgs);
            // The ramp position arrives among the integer properties, not the doubles. It is
            // copied only when present, so an update without it keeps the last ramp value.
            if (AudioEmphasize != null && effectArgs.IntProperties.TryGetValue(PropertyType.EmphasizeRampPosition, out var ramp)) AudioEmphasize.CurrentRampValue = ramp;
        }

        private void UpdateAnnotationProperties(AnnotationEventArgs annotationArgs)
        {
            // The callouts' argument groups carry colours: they are touched only once the callouts' view models are joined.
            if (RemixShape != null)
            {
                UpdateCallouts(annotationArgs);
            }
        }

        private void UpdateCallouts(AnnotationEventArgs annotationArgs)
        {
            // RemixShape is known to be non-null here because the caller checked it; the other
            // sections still need their own null checks. Each group is applied only when the
            // editor sent it, so a missing group leaves that section's values as they were.
            if (annotationArgs.RemixShapeArgs != null) RemixShape.UpdateRemixShapeSectionProperties(annotationArgs.RemixShapeArgs);
            if (annotationArgs.RemixLineArgs != null) RemixArrowAndLine?.UpdateRemixLineSectionProperties(annotationArgs.RemixLineArgs);
            if (annotationArgs.SketchMotionArgs != null) SketchMotion?.UpdateSketchMotionCalloutSectionProperties(annotationArgs.SketchMotionArgs);
            if (annotationArgs.SpotlightOrPixelateArgs != null) SpotlightOrPixelate?.UpdateProperties(annotationArgs.SpotlightOrPixelateArgs);
            if (annotationArgs.KeystrokeArgs != null) KeystrokeCallouts?.UpdateKeystrokeCalloutSectionProperties(annotationArgs.KeystrokeArgs);
            if (annotationArgs.RemixCalloutArgs != null) CalloutText?.UpdateAutoRotateAndResizeProperties(annotationArgs.RemixCalloutArgs);
        }

        private void UpdateTextProperties(UpdateUIEventArgs args)
        {
            if (args.TextUpdateArgs != null)
            {
                // CalloutText is used without a null check, so a text group must arrive only after
                // it has been joined.
                CalloutText.UpdateTextProperties(args.TextUpdateArgs);
            }
        }

        private void UpdateBasicProperties(UpdateUIEventArgs args)
        {
            // BaseArgs is read without a null check. Clear passes an empty BasicEventArgs, so
            // every flag below goes back to its default.
            var basicArgs = args.BaseArgs;
            TimelineSelectionState.AnnotationSelected = basicArgs.AnnotationSelected;
            TimelineSelectionState.AudioMediaSelected = basicArgs.AudioMediaSelected;
            TimelineSelectionState.VisualMediaSelected = basicArgs.VisualMediaSelected;
            TimelineSelectionState.UnsupportedMediaSelected = basicArgs.UnsupportedMediaSelected;
            TimelineSelectionState.PlaceholderMediaSelected = basicArgs.PlaceholderMediaSelected;
            TimelineSelectionState.MediaWithQuickPropertiesSelected = basicArgs.MediaWithQuickPropertiesSelected;
            TimelineSelectionState.CursorPathEffectOnlySelected = basicArgs.CursorPathEffectOnlySelected;
            TimelineSelectionState.Multiselect = basicArgs.Multiselect;
            // The callout state's CalloutSelected takes the same AnnotationSelected flag that the
            // timeline state receives.
            CalloutSelectionState.CalloutSelected = basicArgs.AnnotationSelected;
            CalloutSelectionState.TextOnlyCalloutSelected = basicArgs.TextOnlyCalloutSelected;
            CalloutSelectionState.HasRemixTextCallout = basicArgs.HasRemixTextCallout;
            CalloutSelectionState.HasRemixTextOnlyCallout = basicArgs.HasRemixTextOnlyCallout;
            CalloutSelectionState.HasRemixLineCallout = basicArgs.HasRemixLineCallout;
            CalloutSelectionState.HasRemixShapeCallout = basicArgs.HasRemixShapeCallout;
            CalloutSelectionState.HasKeystrokeCallout = basicArgs.HasKeystrokeCallout;
            CalloutSelectionState.HasSketchMotionCallout = basicArgs.HasSketchMotionCallout;
            CalloutSelectionState.HasSpotlightOrPixelateCallout = basicArgs.HasSpotlightOrPixelateCallout;
            HotspotOnlyCalloutSelected = basicArgs.HotspotOnlyCalloutSelected;
            MultipleAnnotationsSelected = basicArgs.MultipleAnnotationsSelected;
            ShowVisualMediaProperties = basicArgs.ShowVisualMediaProperties;
            HeaderTitleViewModel?.UpdateHeaderTitle(basicArgs, basicArgs.Multiselect);
            // The tab manager is updated last, after all of the selection state above has been
            // written.
            SelectedTabManager.UpdateSelectedTabs(basicArgs);
        }

        private void UpdateMarkerSelectionProperties(MarkerSelectionArgs markerSelectionArgs)
        {
            // Written before the list comparison, so the marker-selected flag updates even when
            // the list itself is kept.
            TimelineSelectionState.MarkerSelected = markerSelectionArgs.MarkerSelected;
            // Kept while the editor selects the same markers: it sends each one's frame once.
            if (IsSameList(_SelectedMarkers.Select(m => m.MarkerId).ToList(), markerSelectionArgs.SelectedMarkerIds))
            {
                return;
            }
            // Both lists are refilled with the same MarkerItem instances, so a name set later
            // through one list also appears in the other. Example: going from selection [4] to [4,
            // 7] rebuilds both lists with two new items, whose names stay null until
            // UpdateMarkerProperties fills them.
            _SelectedMarkers.Clear();
            TimelineSelectionState.SelectedMarkers.Clear();
            foreach (var markerId in markerSelectionArgs.SelectedMarkerIds)
            {
                // One view model of the marker: the list shows it, and the selection state focuses its name.
                var marker = new MarkerItem { MarkerId = markerId };
                _SelectedMarkers.Add(marker);
                TimelineSelectionState.SelectedMarkers.Add(marker);
            }
        }

        /// <summary>The timeline's markers; the list is kept while the editor reports the same markers, so a marker chosen
        /// in a list stays chosen. The selected markers (handed over before) are named from it.</summary>
        private void UpdateMarkerProperties(MarkersEventArgs markersArgs)
        {
            // Names are copied into the selected items on every update, before the comparison, so
            // a rename reaches the selection even when the marker list is kept. A selected id that
            // is no longer among the markers gets a null name.
            foreach (var selected in _SelectedMarkers)
            {
                selected.Name = markersArgs.Markers.FirstOrDefault(m => m.Id == selected.MarkerId)?.Name;
            }
            // The lists are compared as (uuid, name, time) tuples; the marker id is not part of
            // the comparison.
            if (IsSameList(_Markers.Select(m => (m.MarkerUuid, m.Name, m.Time)).ToList(), markersArgs.Markers.Select(m => (m.Uuid, m.Name, m.Time)).ToList()))
            {
                return;
            }
            _Markers.Clear();
            foreach (var marker in markersArgs.Markers)
            {
                // Quiz feedback later looks these items up by uuid, so each one carries the uuid
                // along with the id, name and time.
                _Markers.Add(new MarkerItem { MarkerId = marker.Id, MarkerUuid = marker.Uuid, Name = marker.Name, Time = marker.Time });
            }
        }

        private void UpdateAudioProperties(AudioEventArgs audioArgs) => AudioProperties?.UpdateAudioProperties(audioArgs);

        private void UpdateDoubleProperties(Dictionary<PropertyType, double> doubleProps)
        {
            VisualEffects?.UpdateDoubleProperties(doubleProps);
            // Recomputed after the doubles are in place, so the blending-range preset reflects the
            // new values.
            VisualEffects?.UpdateBlendingRangePreset();
            if (AudioCompression != null)
            {
                // Compression values are truncated to int, so a ratio of 4.7 shows as 4. Noise
                // removal and emphasis below keep full precision.
                if (doubleProps.TryGetValue(PropertyType.CompressionRatio, out var ratio)) AudioCompression.Ratio = (int)ratio;
                if (doubleProps.TryGetValue(PropertyType.CompressionThreshold, out var threshold)) AudioCompression.Threshold = (int)threshold;
                if (doubleProps.TryGetValue(PropertyType.CompressionGain, out var gain)) AudioCompression.Gain = (int)gain;
            }
            if (NoiseRemoval != null)
            {
                if (doubleProps.TryGetValue(PropertyType.NoiseRemovalSensitivity, out var sensitivity)) NoiseRemoval.Sensitivity = sensitivity;
                if (doubleProps.TryGetValue(PropertyType.NoiseRemovalAmount, out var amount)) NoiseRemoval.Amount = amount;
            }
            if (AudioEmphasize != null)
            {
                if (doubleProps.TryGetValue(PropertyType.EmphasizeAmount, out var emphasize)) AudioEmphasize.EmphasizeAmount = emphasize;
                if (doubleProps.TryGetValue(PropertyType.EmphasizeRampInTime, out var rampIn)) AudioEmphasize.RampInTime = rampIn;
                if (doubleProps.TryGetValue(PropertyType.EmphasizeRampOutTime, out var rampOut)) AudioEmphasize.RampOutTime = rampOut;
            }
        }

        private void UpdateBehaviorProperties(List<BehaviorPropertyArgs> behaviorListArgs)
        {
            // Sections are populated before their values are updated, so the update finds a
            // section for each current behavior.
            Behaviors?.PopulateBehaviorSections(behaviorListArgs);
            Behaviors?.UpdateBehaviorProperties(behaviorListArgs);
        }

        private void SetVolumeLevelingPresetBasedOnValues() => AudioCompression?.UpdateVariationPreset();

        private void UpdateEditAllAnimations(EditAllAnimationsEventArgs editAllAnimationsArgs)
        {
            EditAllAnimationsButtonsAreVisible = editAllAnimationsArgs.EditAllAnimationsButtonsAreVisible;
            EditAllAnimationsButtonIsVisibleForEffects = editAllAnimationsArgs.EditAllAnimationsButtonIsVisibleForEffects;
            EditAllAnimationsButtonIsVisibleForAnnotations = editAllAnimationsArgs.EditAllAnimationsButtonIsVisibleForAnnotations;
            // The mode is read from the joined view model, not from the event args; before that
            // view model is joined, EditAllAnimations keeps its previous value.
            if (EditAllAnimationsViewModel != null)
            {
                EditAllAnimations = EditAllAnimationsViewModel.EditAllAnimations;
            }
        }

        /// <summary>The types of the effects, in the order the editor lists them; the template selectors pick a view for each.</summary>
        private static List<EffectType> ToEffectTypes(Dictionary<EffectDef, int> effects) =>
            effects.Keys.Select(e => EffectTypeHelper.EffectTypeFromModelName(e.ModelName)).Where(t => t != EffectType.None).ToList();
        #endregion

        /// <summary>
        /// Forgets the selection: the panel's own state, and (once joined) the selection logic and sections through an
        /// empty selection. The transition's kind and flags are not handed on: the panel's setters would write them to the editor.
        /// </summary>
        public void Clear()
        {
            EditAllAnimationsButtonsAreVisible = EditAllAnimationsButtonIsVisibleForEffects = EditAllAnimationsButtonIsVisibleForAnnotations = false;
            UnsupportedEffectSelected = UnsupportedEffectOnSelectedMedia = TransitionSelected = false;
            ListEffectsSelected = new List<EffectType>();
            ListEffectsOnSelectedMedia = new List<EffectType>();
            // Before the joins, only the panel's own flags and lists above are reset. The empty
            // groups go through UpdateUIHandler only once TimelineSelectionState exists, because
            // UpdateBasicProperties writes to it directly.
            if (TimelineSelectionState != null)
            {
                // Only these five groups are set; every other group of the args stays null.
                UpdateUIHandler(this, new UpdateUIEventArgs
                {
                    BaseArgs = new BasicEventArgs(), EffectSelectionArgs = new EffectSelectionArgs(),
                    QuizSelectionArgs = new QuizSelectionArgs(), MarkerSelectionArgs = new MarkerSelectionArgs(),
                    EditAllAnimationsArgs = new EditAllAnimationsEventArgs()
                });
            }
        }

        #region Quiz
        public bool IsQuizNameFocused { get { return _IsQuizNameFocused; } set { SetProperty(ref _IsQuizNameFocused, value, "IsQuizNameFocused"); } }
        /// <summary>
        /// Asked of the editor on every get, not cached.
        /// </summary>
        public int MaxQuizNameLength => _propertiesPanel.GetMaxQuizNameLength();
        public long QuizID { get { return _QuizID; } set { SetProperty(ref _QuizID, value, "QuizID"); } }

        public string QuizName
        {
            get { return _QuizName; }
            set
            {
                // Sent to the editor only when the name really changes. UpdateQuizProperties
                // writes the field through SetProperty instead of this setter, so editor values
                // are not echoed back.
                if (SetProperty(ref _QuizName, value, "QuizName"))
                {
                    _propertiesPanel.ChangeQuizName(value);
                }
            }
        }

        public bool QuizGraded
        {
            get { return _QuizGraded; }
            set
            {
                if (SetProperty(ref _QuizGraded, value, "QuizGraded"))
                {
                    _propertiesPanel.ChangeQuizGraded(value);
                }
            }
        }

        public bool QuizResults
        {
            get { return _QuizResults; }
            set
            {
                if (SetProperty(ref _QuizResults, value, "QuizResults"))
                {
                    _propertiesPanel.ChangeQuizResults(value);
                }
            }
        }

        public ObservableCollection<QuizQuestion> Questions => _Questions;
        /// <summary>The most answers a question may have; a question at the limit offers no add-answer item.</summary>
        public int MaxAnswers => _propertiesPanel.GetMaxQuizAnswers();
        /// <summary>
        /// The command changes no local list itself. The question appears once a quiz update with
        /// the larger count reaches UpdateQuizProperties, which then rebuilds the list.
        /// </summary>
        public ICommand AddQuestionCommand => _AddQuestionCommand ?? (_AddQuestionCommand = new RelayCommand(() => _propertiesPanel.AddQuizQuestion()));
        public ICommand PreviewQuizCommand => _PreviewQuizCommand ?? (_PreviewQuizCommand = new RelayCommand(() => _propertiesPanel.PreviewQuiz()));

        /// <summary>Refreshes every question's move buttons after the questions or answers changed places.</summary>
        public void NotifyAllQuestions()
        {
            foreach (var question in Questions)
            {
                question.UpdateQuestion();
            }
        }

        /// <summary>
        /// Shows the editor's quiz. The questions are built again only when their number, a type or a number of answers
        /// changed; otherwise each keeps its view model (and a text box its focus) and takes the editor's values, which
        /// the editor already holds, so nothing is sent back.
        /// </summary>
        private void UpdateQuizProperties(QuizEventArgs quizArgs)
        {
            QuizID = quizArgs.QuizID;
            // These three go straight to their fields; their public setters would call the
            // editor's Change methods with the editor's own values.
            SetProperty(ref _QuizName, quizArgs.QuizName, "QuizName");
            SetProperty(ref _QuizGraded, quizArgs.QuizGraded, "QuizGraded");
            SetProperty(ref _QuizResults, quizArgs.QuizResults, "QuizResults");
            var questionArgs = quizArgs.Questions;
            // Example: local questions with 3 and 4 real answers (the add-answer item is not
            // counted) match args with 3 and 4 answers, so they are kept. Args with 3 and 5
            // answers, or a changed type, rebuild every question.
            if (Questions.Count != questionArgs.Count ||
                Questions.Where((q, i) => q.SelectedQuestionType != questionArgs[i].Type ||
                                          q.QuestionAnswers.Count(a => !a.IsAddAnswerItem) != questionArgs[i].Answers.Count).Any())
            {
                Questions.Clear();
                for (int i = 0; i < questionArgs.Count; i++)
                {
                    // A new question gets its index and type up front; its answers start empty and
                    // are filled in by UpdateQuestion below.
                    Questions.Add(new QuizQuestion(_propertiesPanel, this, i) { SelectedQuestionType = questionArgs[i].Type });
                    Questions[i].QuestionAnswers = new ObservableCollection<QuestionAnswers>();
                }
            }
            // Runs for kept and rebuilt questions alike, so both paths end holding the editor's
            // values.
            for (int i = 0; i < questionArgs.Count; i++)
            {
                UpdateQuestion(Questions[i], questionArgs[i]);
            }
            NotifyAllQuestions();
        }

        private void UpdateQuestion(QuizQuestion question, QuizQuestionArgs questionArgs)
        {
            question.QuestionText = questionArgs.Text;
            question.PanelIsCollapsed = questionArgs.IsCollapsed;
            question.IsQuestionTrue = questionArgs.IsTrue;
            // Works on the real answers only; the add-answer item is left out here and ensured
            // again after the loop.
            var answers = question.QuestionAnswers.Where(a => !a.IsAddAnswerItem).ToList();
            for (int j = 0; j < questionArgs.Answers.Count; j++)
            {
                // A missing answer is appended to the local list and inserted at index j of
                // QuestionAnswers. After a rebuild the list starts empty, so answers 0, 1 and 2 go
                // in at 0, 1 and 2.
                if (j == answers.Count)
                {
                    answers.Add(new QuestionAnswers(_propertiesPanel, question, j));
                    question.QuestionAnswers.Insert(j, answers[j]);
                }
                answers[j].AnswerIndex = j;
                answers[j].AnswerText = questionArgs.Answers[j];
                // Example: a CorrectAnswer of 1 marks only the second answer as correct, and a
                // value outside the answer range marks none.
                answers[j].IsCorrect = j == questionArgs.CorrectAnswer;
            }
            question.EnsureAddAnswerItem();
            question.NotifyAllAnswers();
            question.DisplayFeedback = questionArgs.DisplaysFeedback;
            question.CorrectFeedback = questionArgs.CorrectFeedback.Text;
            question.CorrectFeedbackAction = questionArgs.CorrectFeedback.Action;
            question.CorrectUrl = questionArgs.CorrectFeedback.Url;
            question.CorrectTime = questionArgs.CorrectFeedback.JumpTime;
            // Matched by uuid against the current _Markers only, so a feedback marker resolves
            // only if UpdateMarkerProperties has already listed it. Items with a null uuid never
            // match, and no match leaves the marker null.
            question.CorrectMarker = _Markers.FirstOrDefault(m => m.MarkerUuid != null && m.MarkerUuid == questionArgs.CorrectFeedback.MarkerUuid);
            question.IncorrectFeedback = questionArgs.IncorrectFeedback.Text;
            question.IncorrectFeedbackAction = questionArgs.IncorrectFeedback.Action;
            question.IncorrectUrl = questionArgs.IncorrectFeedback.Url;
            question.IncorrectTime = questionArgs.IncorrectFeedback.JumpTime;
            question.IncorrectMarker = _Markers.FirstOrDefault(m => m.MarkerUuid != null && m.MarkerUuid == questionArgs.IncorrectFeedback.MarkerUuid);
        }
        #endregion
    }
}
