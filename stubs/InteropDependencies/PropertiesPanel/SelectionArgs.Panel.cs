// Stand-in for the host's selection event arguments: the groups the panel's own view model reads.
using System.Collections.Generic;
using InteropDependencies.Annotations;
using InteropDependencies.Effects;
using Interop.UICore.Annotations;
using WPFCommonFiles.DataTypes;

namespace InteropDependencies.PropertiesPanel
{
    public partial class UpdateUIEventArgs
    {
        public VisualEffectEventArgs EffectArgs { get; set; }
        public AnnotationEventArgs AnnotationArgs { get; set; }
        public TransitionSelectionArgs TransitionSelectionArgs { get; set; }
        public QuizSelectionArgs QuizSelectionArgs { get; set; }
        public MarkerSelectionArgs MarkerSelectionArgs { get; set; }
        public AudioEventArgs AudioArgs { get; set; }
        public TextUpdateEventArgs TextUpdateArgs { get; set; }
        public MarkersEventArgs MarkersArgs { get; set; }
        public HotspotEventArgs HotspotArgs { get; set; }
        public QuizEventArgs QuizArgs { get; set; }
        public List<BehaviorPropertyArgs> BehaviorListArgs { get; set; }
        public EditAllAnimationsEventArgs EditAllAnimationsArgs { get; set; }
        /// <summary>The person is editing a callout's text on the canvas.</summary>
        public bool IsEditingText { get; set; }
    }

    public partial class BasicEventArgs
    {
        public bool AnnotationSelected { get; set; }
        public bool AudioMediaSelected { get; set; }
        public bool VisualMediaSelected { get; set; }
        public bool UnsupportedMediaSelected { get; set; }
        public bool PlaceholderMediaSelected { get; set; }
        public bool MediaWithQuickPropertiesSelected { get; set; }
        public bool CursorPathEffectOnlySelected { get; set; }
        public bool Multiselect { get; set; }
        public bool MultipleAnnotationsSelected { get; set; }
        public bool TextOnlyCalloutSelected { get; set; }
        public bool HotspotOnlyCalloutSelected { get; set; }
        public bool ShowVisualMediaProperties { get; set; }
        public bool HasRemixTextCallout { get; set; }
        public bool HasRemixTextOnlyCallout { get; set; }
        public bool HasRemixLineCallout { get; set; }
        public bool HasRemixShapeCallout { get; set; }
        public bool HasKeystrokeCallout { get; set; }
        public bool HasSketchMotionCallout { get; set; }
        public bool HasSpotlightOrPixelateCallout { get; set; }
    }

    public partial class EffectSelectionArgs
    {
        public bool MultipleVisualEffectsSelected { get; set; }
        public bool MultipleVisualEffectsOnSelectedMedia { get; set; }
        public bool MultipleAudioEffectsSelected { get; set; }
        public bool MultipleAudioEffectsOnSelectedMedia { get; set; }
        public bool UnsupportedEffectSelected { get; set; }
        public bool UnsupportedEffectOnSelectedMedia { get; set; }
    }

    /// <summary>The selected transition: its kind and whether it may use trimmed content.</summary>
    public class TransitionSelectionArgs
    {
        public bool TransitionSelected { get; set; }
        /// <summary>The selected transition's name, which is its kind.</summary>
        public string TransitionKind { get; set; }
        public bool ShowUseTrimmedContentCheckBox { get; set; }
        public bool? UseTrimmedContent { get; set; }
        public bool? IsReversed { get; set; }
        public bool IsBypassed { get; set; }
        public List<InteropDependencies.Model.DynamicProperty> Attributes { get; set; } = new List<InteropDependencies.Model.DynamicProperty>();
    }

    public class MarkerSelectionArgs
    {
        public bool MarkerSelected { get; set; }
        public List<ObjectId> SelectedMarkerIds { get; set; } = new List<ObjectId>();
    }

    /// <summary>Which edit-all-animations buttons the selection offers.</summary>
    public class EditAllAnimationsEventArgs
    {
        public bool EditAllAnimationsButtonsAreVisible { get; set; }
        public bool EditAllAnimationsButtonIsVisibleForEffects { get; set; }
        public bool EditAllAnimationsButtonIsVisibleForAnnotations { get; set; }
    }

    /// <summary>The selected callouts, one group per kind; a group is null when no callout of that kind is selected.</summary>
    public class AnnotationEventArgs
    {
        public RemixShapeEventArgs RemixShapeArgs { get; set; }
        public RemixLineEventArgs RemixLineArgs { get; set; }
        public SketchMotionCalloutEventArgs SketchMotionArgs { get; set; }
        public SpotlightOrPixelateEventArgs SpotlightOrPixelateArgs { get; set; }
        public KeystrokeCalloutEventArgs KeystrokeArgs { get; set; }
        /// <summary>The text options of a callout with text (auto-rotate, auto-resize, ligatures).</summary>
        public RemixCalloutEventArgs RemixCalloutArgs { get; set; }
    }
}
