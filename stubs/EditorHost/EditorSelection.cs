// Plain stand-in of the editor's timeline selection: what is selected, and the state of it that the editor hands the
// panel with UpdateUI, built from what the editor stand-in holds (effects, values, ease in and out, audio, transitions,
// markers and the hotspot, behaviors, the quiz, the cursor). The callout groups carry colours and are made by
// EditorCallouts, so they are built only for a selection that holds callouts.
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Annotations;
using InteropDependencies.Effects;
using InteropDependencies.Media;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Effects;

namespace EditorHost
{
    /// <summary>What the editor selects: SeveralMedia are two recordings and an audio clip; SeveralCallouts are a
    /// sketch-motion, a spotlight and a keystroke callout.</summary>
    public enum SelectionKind
    {
        Nothing, VideoClip, AudioClip, Callout, Arrow, Text, SeveralMedia, SeveralCallouts, Effect, Behavior, Transition, Quiz, Marker,
        QuickPropertiesMedia, PlaceholderMedia
    }

    /// <summary>A medium on the timeline: its effects, the values set on it, and its audio.</summary>
    public class EditorMedium
    {
        public List<EffectDef> Effects { get; } = new List<EffectDef>();
        /// <summary>Property values that differ from their defaults (the clip's own values).</summary>
        public Dictionary<PropertyType, object> Values { get; } = new Dictionary<PropertyType, object>();
        /// <summary>A screen recording carries the properties of its recorded cursor.</summary>
        public bool IsRecording { get; set; }
        /// <summary>Volume as a factor; 1 is its own volume.</summary>
        public double Gain { get; set; } = 1;
        public bool MixToMono { get; set; }
        public bool ShouldApplyLoudnessNormalization { get; set; }
        /// <summary>Model names of the medium's bypassed effects.</summary>
        public HashSet<string> BypassedEffects { get; } = new HashSet<string>();

        /// <summary>Whether the medium carries the effect (or, for a recording, the recorded cursor) of that model name.</summary>
        internal bool Carries(string effectModelName) =>
            effectModelName == EditorCursor.RecordedCursor ? IsRecording : Effects.Any(e => e.ModelName == effectModelName);
    }

    public class EditorSelection
    {
        private readonly Editor _editor;

        public EditorSelection(Editor editor)
        {
            _editor = editor;
        }

        private EditorPropertiesPanel Panel => _editor.PropertiesPanel;
        public SelectionKind Kind { get; private set; }
        /// <summary>The person is editing the selected callout's text on the canvas.</summary>
        public bool IsEditingText { get; set; }
        /// <summary>Model names of the effects the editor's panel cannot show (a table the host sets).</summary>
        public HashSet<string> UnsupportedEffects { get; } = new HashSet<string>();
        private EffectDef _selectedEffect;
        /// <summary>The effect the Effect selection selects: the one of the clip's effects picked on the timeline (none once it is
        /// removed), else the clip's first.</summary>
        public EffectDef SelectedEffect
        {
            get => _selectedEffect == null ? Panel.Effects.FirstOrDefault() : Panel.Effects.Contains(_selectedEffect) ? _selectedEffect : null;
            set => _selectedEffect = value;
        }
        /// <summary>The files of the video and audio clips on the timeline (the host sets them).</summary>
        public string VideoClipFile { get; set; }
        public string AudioClipFile { get; set; }
        /// <summary>The recording's cursor: the points of its path and the cursors recorded with it (the host sets them).</summary>
        public int RecordedCursorPathPoints { get; set; }
        public string[] RecordedCursors { get; set; } = new string[0];
        /// <summary>The music clip that AudioClip selects (the host gives it its effects).</summary>
        public EditorMedium AudioClip { get; } = new EditorMedium();
        /// <summary>The media that SeveralMedia selects besides the clip (the host sets them).</summary>
        public List<EditorMedium> OtherMedia { get; } = new List<EditorMedium>();
        /// <summary>The media the selection's changes reach: the music clip for AudioClip, the clip and the other media for
        /// SeveralMedia, else the clip.</summary>
        public List<EditorMedium> SelectedMedia =>
            Is(SelectionKind.AudioClip) ? new List<EditorMedium> { AudioClip }
            : Is(SelectionKind.SeveralMedia) ? OtherMedia.Prepend(Panel.Recording).ToList() : new List<EditorMedium> { Panel.Recording };
        /// <summary>Where the editor's playhead stands, in timeline units.</summary>
        internal long Playhead => _editor.Interop.CursorImages.Playhead;

        /// <summary>Selects something on the timeline and tells the panel.</summary>
        public void Select(SelectionKind kind)
        {
            Kind = kind;
            bool withCursor = kind == SelectionKind.VideoClip || kind == SelectionKind.SeveralMedia;
            if (withCursor)
            {
                // The clip is a recording: its cursor path and cursors load the first time it is selected.
                _editor.Cursor.LoadRecording(RecordedCursorPathPoints, RecordedCursors);
            }
            _editor.Cursor.MediaWithCursorSelected = _editor.Interop.CursorImages.MediaWithCursorSelected = withCursor;
            Panel.RaiseSelectionChanged();
            if (kind == SelectionKind.Marker && Panel.MarkerFrameFile != null)
            {
                Panel.LoadMarkerThumbnail(Panel.Markers[0].Id);
            }
        }

        private bool Is(params SelectionKind[] kinds) => kinds.Contains(Kind);

        /// <summary>The editor's state of the selection, as UpdateUI hands it to the panel.</summary>
        public UpdateUIEventArgs CreateUpdateUIEventArgs(bool selectionChanged)
        {
            var args = _editor.Cursor.CreateUpdateUIEventArgs(selectionChanged);
            args.EffectSelectionChanged = selectionChanged;
            bool clip = Is(SelectionKind.VideoClip, SelectionKind.SeveralMedia);
            bool callout = Is(SelectionKind.Callout);
            bool arrow = Is(SelectionKind.Arrow);
            bool text = Is(SelectionKind.Text);
            bool otherCallouts = Is(SelectionKind.SeveralCallouts);
            bool annotation = callout || arrow || text || otherCallouts;
            var basicArgs = args.BaseArgs;
            basicArgs.VisualMediaSelected = clip || Is(SelectionKind.QuickPropertiesMedia);
            basicArgs.AudioMediaSelected = clip || Is(SelectionKind.AudioClip);
            basicArgs.AnnotationSelected = annotation;
            basicArgs.PlaceholderMediaSelected = Is(SelectionKind.PlaceholderMedia);
            basicArgs.MediaWithQuickPropertiesSelected = Is(SelectionKind.QuickPropertiesMedia);
            basicArgs.Multiselect = Is(SelectionKind.SeveralMedia, SelectionKind.SeveralCallouts);
            basicArgs.MultipleAnnotationsSelected = otherCallouts;
            basicArgs.TextOnlyCalloutSelected = text;
            basicArgs.ShowVisualMediaProperties = clip || annotation;
            basicArgs.ShowAnnotationTab = callout || arrow || otherCallouts;
            basicArgs.HasCalloutText = callout || text;
            basicArgs.HasRemixShapeCallout = basicArgs.HasRemixTextCallout = callout;
            basicArgs.HasRemixLineCallout = arrow;
            basicArgs.HasRemixTextOnlyCallout = text;
            basicArgs.HasSketchMotionCallout = basicArgs.HasSpotlightOrPixelateCallout = basicArgs.HasKeystrokeCallout = otherCallouts;
            basicArgs.CalloutType = arrow ? CalloutType.RemixLine : CalloutType.RemixShape17;
            basicArgs.HeaderMediaType = annotation ? MediaTypes.Callout : Is(SelectionKind.AudioClip) ? MediaTypes.Audio : MediaTypes.Video;
            basicArgs.HeaderTitle = Is(SelectionKind.AudioClip) ? AudioClipFile : clip || Is(SelectionKind.QuickPropertiesMedia) ? VideoClipFile
                                  : Is(SelectionKind.PlaceholderMedia) ? _editor.PlaceholderMedia.Name : null;

            var media = SelectedMedia;
            var mediaEffects = (clip || Is(SelectionKind.AudioClip) ? media.SelectMany(m => m.Effects) : Enumerable.Empty<EffectDef>())
                               .GroupBy(e => e.ModelName).ToDictionary(g => g.First(), g => g.Count());
            var selectedEffects = Is(SelectionKind.Effect) ? new[] { SelectedEffect }.Where(e => e != null).ToList() : new List<EffectDef>();
            var effectsInSelection = selectedEffects.Concat(mediaEffects.Keys).ToList();
            foreach (var described in effectsInSelection.OfType<PropertiesEffectDef>())
            {
                described.Properties = described.Properties.Select(p => Panel.DescribeProperty(described.ModelName, p)).ToList();
                described.EasingData = new EffectEasingData
                {
                    IsEasingSupported = true,
                    EaseInSeconds = EaseIn(described),
                    EaseOutSeconds = EaseOut(described),
                    IsEaseInRevertible = Panel.EaseIn.ContainsKey(described.ModelName),
                    IsEaseOutRevertible = Panel.EaseOut.ContainsKey(described.ModelName)
                };
            }
            var behaviors = Panel.GetBehaviorPropertyArgs();
            var behaviorCounts = behaviors.GroupBy(b => b.BehaviorDef.ModelName).ToDictionary(g => g.First().BehaviorDef, g => g.Count());
            basicArgs.ShowBehaviorsTab = clip && behaviors.Any();
            args.EffectSelectionArgs = new EffectSelectionArgs
            {
                EffectsSelected = selectedEffects.GroupBy(e => e.ModelName).ToDictionary(g => g.First(), g => g.Count()),
                EffectsOnSelectedMedia = mediaEffects,
                EffectsInSelection = effectsInSelection,
                BehaviorsSelected = Is(SelectionKind.Behavior) ? behaviorCounts : new Dictionary<EffectDef, int>(),
                BehaviorsOnSelectedMedia = clip ? behaviorCounts : new Dictionary<EffectDef, int>(),
                UnsupportedEffectSelected = selectedEffects.Any(e => UnsupportedEffects.Contains(e.ModelName)),
                UnsupportedEffectOnSelectedMedia = mediaEffects.Keys.Any(e => UnsupportedEffects.Contains(e.ModelName)),
                UnsupportedEffectInSelection = effectsInSelection.Any(e => UnsupportedEffects.Contains(e.ModelName)),
                MultipleVisualEffectsOnSelectedMedia = Is(SelectionKind.SeveralMedia),
                MultipleAudioEffectsOnSelectedMedia = Is(SelectionKind.SeveralMedia)
            };
            args.BehaviorListArgs = clip || Is(SelectionKind.Behavior) ? behaviors : new List<BehaviorPropertyArgs>();
            args.EditAllAnimationsArgs = new EditAllAnimationsEventArgs
            {
                EditAllAnimationsButtonsAreVisible = clip || annotation || Is(SelectionKind.Behavior),
                EditAllAnimationsButtonIsVisibleForEffects = clip || Is(SelectionKind.Effect),
                EditAllAnimationsButtonIsVisibleForAnnotations = annotation
            };

            args.EaseInOutArgs = EaseInOutArgs();
            var effectNames = effectsInSelection.Select(e => e.ModelName).Concat(clip ? new[] { EditorCursor.RecordedCursor } : new string[0]).ToList();
            AddEffectValues(args, effectNames, media);
            args.AudioArgs = Panel.GetAudioArgs();
            args.AudioArgs.SingleSelectedMediaHasAudiateMetadata = _editor.AudiateGate.SingleMediaSelectedHasMetadata();
            bool transition = Is(SelectionKind.Transition) && Panel.TransitionName != null;
            args.TransitionSelectionArgs = new TransitionSelectionArgs
            {
                TransitionSelected = transition, TransitionKind = Panel.TransitionName,
                ShowUseTrimmedContentCheckBox = transition && Panel.TransitionHasTrimmedContent,
                UseTrimmedContent = Panel.TransitionUseTrimmedContent, IsReversed = Panel.TransitionReversed, IsBypassed = Panel.TransitionBypassed,
                Attributes = Panel.GetTransitionAttributes()
            };
            args.QuizSelectionArgs = new QuizSelectionArgs { NumQuizzesSelected = Is(SelectionKind.Quiz) ? 1 : 0 };
            args.QuizArgs = Panel.GetQuizArgs();
            args.MarkersArgs = new MarkersEventArgs { Markers = Panel.Markers };
            args.HotspotArgs = Panel.Hotspot;
            args.MarkerSelectionArgs = new MarkerSelectionArgs
            {
                MarkerSelected = Is(SelectionKind.Marker),
                SelectedMarkerIds = Is(SelectionKind.Marker) ? Panel.Markers.Take(1).Select(m => m.Id).ToList() : new List<WPFCommonFiles.DataTypes.ObjectId>()
            };
            args.IsEditingText = text && IsEditingText;
            if (annotation)
            {
                EditorCallouts.AddCalloutArgs(args, Panel, callout, arrow, text, otherCallouts);
            }
            return args;
        }

        /// <summary>
        /// The value of every property of the effects (and the recorded cursor) in the selection, in the map of its type: the one set on
        /// the first medium that carries its effect, else the clip's own. Revertable is what a medium holds; indeterminate is what
        /// the media that carry the effect disagree on. The click effects' order shows whether each shows before the click.
        /// </summary>
        private void AddEffectValues(UpdateUIEventArgs args, List<string> effectNames, List<EditorMedium> media)
        {
            args.EffectArgs = new VisualEffectEventArgs();
            foreach (var property in Panel.Defaults.Keys.Where(p => effectNames.Contains(Panel.PropertyEffects.GetValueOrDefault(p))))
            {
                var values = Panel.Carriers(property, media)
                                  .Select(m => m.Values.TryGetValue(property, out var value) ? value : Panel.Defaults[property]).ToList();
                if (values[0] is int number)
                {
                    args.EffectArgs.IntProperties[property] = number;
                }
                else if (values[0] is double fraction)
                {
                    args.DoubleProperties[property] = fraction;
                }
                else
                {
                    args.StringProperties[property] = (string)values[0];
                }
                if (values.Any(v => !EditorPropertiesPanel.Same(v, values[0])))
                {
                    args.IndeterminateProperties.Add(property);
                }
            }
            args.RevertableProperties.AddRange(media.SelectMany(m => m.Values.Keys).Distinct());
            bool? Before(PropertyType order) =>
                args.DoubleProperties.TryGetValue(order, out var value) && !args.IndeterminateProperties.Contains(order) ? value == 25 : (bool?)null;
            args.CursorArgs = new CursorEffectEventArgs
            {
                LeftClickRingsShowBefore = Before(PropertyType.RingB), LeftClickRippleShowBefore = Before(PropertyType.RippleB),
                LeftClickWarpShowBefore = Before(PropertyType.LeftClickWarpShowBefore), LeftClickScopeShowBefore = Before(PropertyType.LeftClickIndicatorBeforeAfter),
                LeftClickTargetShowBefore = Before(PropertyType.LeftClickTargetShowBefore),
                RightClickRingsShowBefore = Before(PropertyType.RightClickRingsShowBeforeFrameNumber),
                RightClickRippleShowBefore = Before(PropertyType.RightClickRippleShowBeforeFrameNumber),
                RightClickWarpShowBefore = Before(PropertyType.RightClickWarpZOrder), RightClickScopeShowBefore = Before(PropertyType.ShowBefore),
                RightClickTargetShowBefore = Before(PropertyType.RightClickTargetZOrder)
            };
        }

        /// <summary>The effect's ease in and out, in seconds; 0 when not set.</summary>
        private double EaseIn(EffectDef effect) => Panel.EaseIn.TryGetValue(effect.ModelName, out var seconds) ? seconds : 0;
        private double EaseOut(EffectDef effect) => Panel.EaseOut.TryGetValue(effect.ModelName, out var seconds) ? seconds : 0;

        /// <summary>The ease in and out of each effect the panel shows it for.</summary>
        private EaseInOutEventArgs EaseInOutArgs()
        {
            return new EaseInOutEventArgs
            {
                ColorAdjustmentEaseIn = EaseIn(EffectCollections.ColorAdjustmentDef), ColorAdjustmentEaseOut = EaseOut(EffectCollections.ColorAdjustmentDef),
                ColorTintEaseIn = EaseIn(EffectCollections.ColorTintDef), ColorTintEaseOut = EaseOut(EffectCollections.ColorTintDef),
                ColorizeEaseIn = EaseIn(EffectCollections.ColorizeDef), ColorizeEaseOut = EaseOut(EffectCollections.ColorizeDef),
                DropShadowEaseIn = EaseIn(EffectCollections.DropShadowDef), DropShadowEaseOut = EaseOut(EffectCollections.DropShadowDef),
                DropShadowEaseInRevertable = Panel.EaseIn.ContainsKey(EffectCollections.DropShadowDef.ModelName),
                DropShadowEaseOutRevertable = Panel.EaseOut.ContainsKey(EffectCollections.DropShadowDef.ModelName),
                GlowEaseIn = EaseIn(EffectCollections.GlowDef), GlowEaseOut = EaseOut(EffectCollections.GlowDef),
                MediaMatteEaseIn = EaseIn(EffectCollections.MediaMatteDef), MediaMatteEaseOut = EaseOut(EffectCollections.MediaMatteDef),
                OutlineEaseIn = EaseIn(EffectCollections.OutlineEdgesDef), OutlineEaseOut = EaseOut(EffectCollections.OutlineEdgesDef),
                SpotlightEaseIn = EaseIn(EffectCollections.SpotlightDef), SpotlightEaseOut = EaseOut(EffectCollections.SpotlightDef),
                BlendModeEaseIn = EaseIn(EffectCollections.BlendModeDef), BlendModeEaseOut = EaseOut(EffectCollections.BlendModeDef),
                BlurRegionEaseIn = EaseIn(EffectCollections.BlurRegionDef), BlurRegionEaseOut = EaseOut(EffectCollections.BlurRegionDef),
                FreezeRegionEaseIn = EaseIn(EffectCollections.FreezeRegionDef), FreezeRegionEaseOut = EaseOut(EffectCollections.FreezeRegionDef),
                CursorHighlightEaseIn = EaseIn(EffectCollections.CursorHighlightDef), CursorHighlightEaseOut = EaseOut(EffectCollections.CursorHighlightDef),
                CursorMagnifyEaseIn = EaseIn(EffectCollections.CursorMagnifyDef), CursorMagnifyEaseOut = EaseOut(EffectCollections.CursorMagnifyDef),
                CursorSpotlightEaseIn = EaseIn(EffectCollections.CursorSpotlightDef), CursorSpotlightEaseOut = EaseOut(EffectCollections.CursorSpotlightDef)
            };
        }
    }
}
