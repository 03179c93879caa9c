/*
 * Holds a shape entry's fill and outline colours, whether each one is present, and the theme
 * resources each colour follows. The label, ids and type are passed to the shared base, and every
 * value is fixed at construction.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.QuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// A shape in the quick property editor: its fill and outline, and the theme resources they follow.
    /// </summary>
    public class QuickPropertyEditorCalloutViewModel : BaseQuickPropertyEditorViewModel
    {
        public QuickPropertyEditorCalloutViewModel(string label, ObservableCollection<ObjectId> linkedObjectIds, QuickPropertyType quickPropertyType,
            Color fillColor, Color outlineColor, bool hasFill, bool hasOutline, QuickPropertyEditorThemeResourcesViewModel themeFillColorResources,
            QuickPropertyEditorThemeResourcesViewModel themeOutlineColorResources)
            : base(label, linkedObjectIds, quickPropertyType)
        {
            FillColor = fillColor;
            OutlineColor = outlineColor;
            HasFill = hasFill;
            HasOutline = hasOutline;
            ThemeFillColorResources = themeFillColorResources;
            ThemeOutlineColorResources = themeOutlineColorResources;
        }

        public Color FillColor { get; }
        public Color OutlineColor { get; }
        /// <summary>
        /// The presence flags are kept apart from the colours, so FillColor and OutlineColor still
        /// hold a value when the matching flag is false.
        /// </summary>
        public bool HasFill { get; }
        public bool HasOutline { get; }
        public QuickPropertyEditorThemeResourcesViewModel ThemeFillColorResources { get; }
        public QuickPropertyEditorThemeResourcesViewModel ThemeOutlineColorResources { get; }
    }
}
