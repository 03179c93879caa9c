// Stand-in for the host's IPropertiesPanel: the device frames' metadata, read by the editor from each frame video.
using System.Collections.Generic;

namespace InteropDependencies.PropertiesPanel
{
    public partial interface IPropertiesPanel
    {
        /// <summary>Reads the metadata of the frame video at filePath and keeps it under fileName; false when it cannot.</summary>
        bool CacheDeviceFrameMetaDataForFile(string fileName, string filePath);
        /// <summary>The frame's name in the language of metadataPrefix (a value of SupportedDeviceFrameLanguages).</summary>
        string GetDeviceFrameDisplayName(string metadataPrefix, string filePath);
    }

    /// <summary>The languages the device frames' metadata carries names in.</summary>
    public static class SupportedDeviceFrameLanguages
    {
        /// <summary>UI culture name to the metadata prefix of its language.</summary>
        public static Dictionary<string, string> CulturePrefixToMetadataPrefixDictionary { get; } = new Dictionary<string, string>
        {
            ["en-US"] = "en", ["de-DE"] = "de", ["es-ES"] = "es", ["fr-FR"] = "fr", ["ja-JP"] = "ja", ["pt-BR"] = "pt", ["zh-CN"] = "zh"
        };
    }
}
