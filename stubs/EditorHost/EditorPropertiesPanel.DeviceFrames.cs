// Plain stand-in of the editor's IPropertiesPanel: the device frames' metadata. The editor reads it from each frame
// video; this stand-in reads no video: a frame's names are those the host sets, else its file name.
using System;
using System.Collections.Generic;
using System.IO;

namespace EditorHost
{
    public partial class EditorPropertiesPanel
    {
        /// <summary>The names in each frame's metadata, by file name and then metadata prefix ("en", ...).</summary>
        public Dictionary<string, Dictionary<string, string>> DeviceFrameNames { get; } =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>File name each cached frame's metadata is kept under, by path.</summary>
        private readonly Dictionary<string, string> _cachedDeviceFrames = new Dictionary<string, string>();

        /// <summary>An empty or missing file has no metadata to read.</summary>
        public bool CacheDeviceFrameMetaDataForFile(string fileName, string filePath)
        {
            if (!File.Exists(filePath) || new FileInfo(filePath).Length == 0)
            {
                return false;
            }
            _cachedDeviceFrames[filePath] = fileName;
            return true;
        }

        public string GetDeviceFrameDisplayName(string metadataPrefix, string filePath)
        {
            if (!_cachedDeviceFrames.TryGetValue(filePath, out var fileName))
            {
                return string.Empty;
            }
            return DeviceFrameNames.TryGetValue(fileName, out var names) && names.TryGetValue(metadataPrefix, out var name)
                ? name
                : Path.GetFileNameWithoutExtension(fileName);
        }
    }
}
