/*
 * Holds an arrow entry's colour and the theme outline colour resources it follows, and passes the
 * label, ids and type on to the shared base.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.QuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// An arrow in the quick property editor: its colour and the theme resource it follows.
    /// </summary>
    public class QuickPropertyEditorArrowViewModel : BaseQuickPropertyEditorViewModel
    {
        public QuickPropertyEditorArrowViewModel(string label, ObservableCollection<ObjectId> linkedObjectIds, QuickPropertyType quickPropertyType,
            Color color, QuickPropertyEditorThemeResourcesViewModel themeOutlineColorResources)
            : base(label, linkedObjectIds, quickPropertyType)
        {
            Color = color;
            ThemeOutlineColorResources = themeOutlineColorResources;
        }

        /// <summary>
        /// Both values are read-only once built, so showing a new colour takes a new entry object.
        /// </summary>
        public Color Color { get; }
        public QuickPropertyEditorThemeResourcesViewModel ThemeOutlineColorResources { get; }
    }
}
