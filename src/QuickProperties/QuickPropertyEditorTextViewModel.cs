/*
 * Holds a text entry's string and colour, plus two separate theme resource sets, one for the font
 * colour and one for the font family. The label, ids and type are passed to the shared base, and
 * all values are fixed at construction.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.QuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// A text in the quick property editor: its text and colour, and the theme resources its colour and font follow.
    /// </summary>
    public class QuickPropertyEditorTextViewModel : BaseQuickPropertyEditorViewModel
    {
        public QuickPropertyEditorTextViewModel(string label, ObservableCollection<ObjectId> linkedObjectIds, QuickPropertyType quickPropertyType,
            string text, Color color, QuickPropertyEditorThemeResourcesViewModel themeFontColorResources,
            QuickPropertyEditorThemeResourcesViewModel themeFontFamilyResources)
            : base(label, linkedObjectIds, quickPropertyType)
        {
            Text = text;
            Color = color;
            ThemeFontColorResources = themeFontColorResources;
            ThemeFontFamilyResources = themeFontFamilyResources;
        }

        /// <summary>
        /// Text is stored as passed, so a null string stays null for whoever binds to it.
        /// </summary>
        public string Text { get; }
        public Color Color { get; }
        public QuickPropertyEditorThemeResourcesViewModel ThemeFontColorResources { get; }
        public QuickPropertyEditorThemeResourcesViewModel ThemeFontFamilyResources { get; }
    }
}
