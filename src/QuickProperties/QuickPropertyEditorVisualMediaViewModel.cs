/*
 * Holds an image or video entry's file path, the bare file name derived from it, and the theme
 * logo resources it follows. The label, ids and type go to the shared base, and every value is
 * fixed at construction.
 */
using System.Collections.ObjectModel;
using System.IO;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.QuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// An image or video in the quick property editor: its file, and the theme logo it follows.
    /// </summary>
    public class QuickPropertyEditorVisualMediaViewModel : BaseQuickPropertyEditorViewModel
    {
        public QuickPropertyEditorVisualMediaViewModel(IPropertiesPanel propertiesPanel, string label, ObservableCollection<ObjectId> linkedObjectIds,
            QuickPropertyType quickPropertyType, string filePath, QuickPropertyEditorThemeResourcesViewModel themeLogo1Resources)
            : base(label, linkedObjectIds, quickPropertyType)
        {
            FilePath = filePath;
            ThemeLogo1Resources = themeLogo1Resources;
        }

        public string FilePath { get; }
        /// <summary>
        /// Recomputed on each read from FilePath, e.g. D:\media\logo.png gives logo.png.
        /// </summary>
        public string FileNameWithExtension => Path.GetFileName(FilePath);
        public QuickPropertyEditorThemeResourcesViewModel ThemeLogo1Resources { get; }
    }
}
