/*
 * Holds an audio clip entry's file path and derives the bare file name from it.
 */
using System.Collections.ObjectModel;
using System.IO;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// An audio clip in the quick property editor: its file.
    /// </summary>
    public class QuickPropertyEditorAudioMediaViewModel : BaseQuickPropertyEditorViewModel
    {
        public QuickPropertyEditorAudioMediaViewModel(string label, ObservableCollection<ObjectId> linkedObjectIds, QuickPropertyType quickPropertyType,
            string filePath)
            : base(label, linkedObjectIds, quickPropertyType)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }
        /// <summary>
        /// Recomputed on each read: a path such as C:\clips\intro.wav gives intro.wav, and a null
        /// path gives null.
        /// </summary>
        public string FileNameWithExtension => Path.GetFileName(FilePath);
    }
}
