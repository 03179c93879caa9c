using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media.Animation;

namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// Enum to represent media tab items
    /// </summary>
    public enum MediaTabType
    {
        VisualTab,
        AudioTab,
        TextTab,
        AnnotationTab,
        CursorTab,
        BehaviorsTab,
        /// <summary>
        /// Members take values 0 to 6 by position, so reordering changes their underlying numbers.
        /// </summary>
        None
    }
}
