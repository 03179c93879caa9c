// Stand-in for the host's selection event arguments that the editor hands the panel with UpdateUI.
using System.Collections.Generic;
using InteropDependencies.Annotations;
using InteropDependencies.Effects;
using InteropDependencies.Media;

namespace InteropDependencies.PropertiesPanel
{
    public partial class BasicEventArgs
    {
        public string HeaderTitle { get; set; }
        public MediaTypes HeaderMediaType { get; set; }
        public string HeaderStreamTag { get; set; }
        public CalloutType CalloutType { get; set; }
        public bool HasCalloutText { get; set; }
        public bool ShowAnnotationTab { get; set; }
        public bool ShowBasicCursorProperties { get; set; }
        public bool ShowBehaviorsTab { get; set; }
    }

    public partial class EffectSelectionArgs
    {
        public Dictionary<EffectDef, int> EffectsSelected { get; set; } = new Dictionary<EffectDef, int>();
        public Dictionary<EffectDef, int> EffectsOnSelectedMedia { get; set; } = new Dictionary<EffectDef, int>();
        public List<EffectDef> EffectsInSelection { get; set; } = new List<EffectDef>();
        public bool UnsupportedEffectInSelection { get; set; }
        public Dictionary<EffectDef, int> BehaviorsSelected { get; set; } = new Dictionary<EffectDef, int>();
        public Dictionary<EffectDef, int> BehaviorsOnSelectedMedia { get; set; } = new Dictionary<EffectDef, int>();
    }

    public class QuizSelectionArgs
    {
        public int NumQuizzesSelected { get; set; }
        public bool IsSelectedQuizBlocked { get; set; }
    }

    public partial class VisualEffectEventArgs
    {
        /// <summary>Values of the selection's whole-number properties (modes, shapes, channels, on or off).</summary>
        public Dictionary<PropertyType, int> IntProperties { get; set; } = new Dictionary<PropertyType, int>();
    }
}
