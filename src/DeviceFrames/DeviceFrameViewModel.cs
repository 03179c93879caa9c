using System.IO;

namespace WPFPropertiesPanel.DeviceFrames
{
    /// <summary>
    /// One device frame video on disk.
    /// </summary>
    public class DeviceFrameViewModel
    {
        public string Name { get; set; }
        public string Source { get; set; }
        public bool IsDefaultDeviceFrame { get; set; }

        /// <summary>
        /// The frames that come with the program stay; only the user's own can be removed.
        /// </summary>
        public bool IsRemovable => !IsDefaultDeviceFrame;

        /// <summary>
        /// Folder and file name for the preview control, which joins them without a separator.
        /// </summary>
        public string Folder => Path.GetDirectoryName(Source) + Path.DirectorySeparatorChar;
        public string FileName => Path.GetFileName(Source);
    }
}
