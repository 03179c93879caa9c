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
        /// The first seven members take values 0 to 6 by position, so reordering changes their underlying numbers.
        /// </summary>
        None,

        /// <summary>
        /// The names the selection logic uses: the tabs above stand under both names, so a tab
        /// index casts to the same tab either way.
        /// </summary>
        Visual = VisualTab,
        Audio = AudioTab,
        Text = TextTab,
        Annotation = AnnotationTab,
        Cursor = CursorTab,
        Behaviors = BehaviorsTab,
        Undefined = None,
        QuickProperties,
        Placeholder,
        Media = QuickProperties
    }
}
