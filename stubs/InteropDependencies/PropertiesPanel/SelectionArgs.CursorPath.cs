// Stand-in for the host's selection event arguments: the cursor tab's part.
using System.Collections.Generic;

namespace InteropDependencies.PropertiesPanel
{
    public partial class BasicEventArgs
    {
        public bool ShowCursorTab { get; set; }
        public bool AllowCursorPathEditing { get; set; }
        /// <summary>Whether the selected media's cursor path differs from the recorded one.</summary>
        public bool CanRestore { get; set; }
        public bool ShouldSetCursorEffectProperties { get; set; }
        public bool ShouldSetCursorMediaProperties { get; set; }
    }

    public partial class UpdateUIEventArgs
    {
        public bool MediaSelectionChanged { get; set; }
        public bool EffectSelectionChanged { get; set; }
        public BasicEventArgs BaseArgs { get; set; }
        public EffectSelectionArgs EffectSelectionArgs { get; set; }
        public CursorEffectEventArgs CursorArgs { get; set; }
        public EaseInOutEventArgs EaseInOutArgs { get; set; }
        public CursorPathEventArgs CursorPathArgs { get; set; }
        public CursorImageEventArgs CursorImageArgs { get; set; }
        /// <summary>Values of the selection's properties; the panel may take entries out.</summary>
        public Dictionary<PropertyType, double> DoubleProperties { get; set; }
        public Dictionary<PropertyType, string> StringProperties { get; set; }
        /// <summary>Properties that differ from their defaults.</summary>
        public List<PropertyType> RevertableProperties { get; set; }
        /// <summary>Properties on which the selected media disagree.</summary>
        public List<PropertyType> IndeterminateProperties { get; set; }
    }
}
