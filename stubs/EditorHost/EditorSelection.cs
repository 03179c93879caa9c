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

    /// <summary>A medium of the several-media selection besides the clip: its effects and the values set on it.</summary>
    public class EditorMedium
    {
        public List<EffectDef> Effects { get; } = new List<EffectDef>();
        /// <summary>Property values that differ from their defaults (the clip's own values).</summary>
        public Dictionary<PropertyType, object> Values { get; } = new Dictionary<PropertyType, object>();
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
        /// <summary>The effect the Effect selection selects: the one of the clip's effects picked on the timeline, else its first.</summary>
        public EffectDef SelectedEffect
        {
            get => Panel.Effects.Contains(_selectedEffect) ? _selectedEffect : Panel.Effects.FirstOrDefault();
            set => _selectedEffect = value;
        }
        /// <summary>The files of the video and audio clips on the timeline (the host sets them).</summary>
        public string VideoClipFile { get; set; }
        public string AudioClipFile { get; set; }
        /// <summary>The recording's cursor: the points of its path and the cursors recorded with it (the host sets them).</summary>
        public int RecordedCursorPathPoints { get; set; }
        public string[] RecordedCursors { get; set; } = new string[0];
        /// <summary>The media that SeveralMedia selects besides the clip (the host sets them).</summary>
        public List<EditorMedium> OtherMedia { get; } = new List<EditorMedium>();
        public IEnumerable<EditorMedium> OtherSelectedMedia => Kind == SelectionKind.SeveralMedia ? OtherMedia : Enumerable.Empty<EditorMedium>();

        /// <summary>Selects something on the timeline and tells the panel.</summary>
        public void Select(SelectionKind kind)
        {
            Kind = kind;
            bool withCursor = kind == SelectionKind.VideoClip || kind == SelectionKind.SeveralMedia;
            if (withCursor && !_editor.Cursor.MediaWithCursorSelected)
            {
                // The clip is a recording: selecting it selects its cursor path and cursors, and tells the panel.
                _editor.Cursor.SelectMediaWithCursor(RecordedCursorPathPoints, RecordedCursors);
            }
            else
            {
                _editor.Cursor.MediaWithCursorSelected = _editor.Interop.CursorImages.MediaWithCursorSelected = withCursor;
                Panel.RaiseSelectionChanged();
            }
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

            var clipEffects = clip ? Panel.Effects.ToList()
                            : Is(SelectionKind.AudioClip) ? Panel.Effects.Where(e => e.Category == EffectCollections.Audio).ToList()
                            : new List<EffectDef>();
            var media = OtherSelectedMedia.Select(m => (m.Effects, m.Values)).Prepend((Effects: clipEffects, Panel.Values)).ToList();
            var mediaEffects = media.SelectMany(m => m.Effects).GroupBy(e => e.ModelName).ToDictionary(g => g.First(), g => g.Count());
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
            AddEffectValues(args, effectsInSelection.Select(e => e.ModelName).ToList(), Is(SelectionKind.Effect) ? media.Take(1).ToList() : media);
            args.AudioArgs = Panel.GetAudioArgs();
            args.AudioArgs.SingleSelectedMediaHasAudiateMetadata = _editor.AudiateGate.SingleMediaSelectedHasMetadata();
            args.TransitionSelectionArgs = new TransitionSelectionArgs
            {
                TransitionSelected = Is(SelectionKind.Transition), TransitionKind = Panel.TransitionName,
                ShowUseTrimmedContentCheckBox = Is(SelectionKind.Transition),
                UseTrimmedContent = Panel.TransitionUseTrimmedContent, IsReversed = Panel.TransitionReversed, IsBypassed = Panel.TransitionBypassed,
                Attributes = Panel.TransitionAttributes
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
        /// The value of every property of the effects in the selection, in the map of its type: the one set on the first
        /// medium that carries its effect, else the clip's own. Revertable is what a medium holds; indeterminate is what
        /// the media that carry the effect disagree on. The click effects' order shows whether each shows before the click.
        /// </summary>
        private void AddEffectValues(UpdateUIEventArgs args, List<string> effectNames, List<(List<EffectDef> Effects, Dictionary<PropertyType, object> Values)> media)
        {
            args.EffectArgs = new VisualEffectEventArgs();
            foreach (var property in Panel.Defaults.Keys.Where(p => effectNames.Contains(Panel.PropertyEffects.GetValueOrDefault(p))))
            {
                var values = media.Where(m => m.Effects.Any(e => e.ModelName == Panel.PropertyEffects[property])).DefaultIfEmpty(media[0])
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
            args.RevertableProperties.AddRange(media.Skip(1).SelectMany(m => m.Values.Keys).Except(args.RevertableProperties).Distinct().ToList());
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
