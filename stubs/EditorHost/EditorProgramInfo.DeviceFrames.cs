// Plain stand-in of the editor's IProgramInfoGate: the device frames' folders, under folders the host sets.
using System;
using System.IO;

namespace EditorHost
{
    public partial class EditorProgramInfo
    {
        /// <summary>Where the program is installed; its DeviceFrames folder holds the frames that come with it.</summary>
        public string ProgramFolder { get; set; } = AppContext.BaseDirectory;

        /// <summary>The program's folder of the user's local application data; it ends with the program's version.</summary>
        public string LocalAppDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WPFPropertiesPanel.Example", "2.0");

        public string GetDeviceFrameFolder() => Path.Combine(ProgramFolder, "DeviceFrames");

        public string GetDownloadedDeviceFrameFolder() => Path.Combine(LocalAppDataPath, "DeviceFrames");

        public string GetCamtasiaLocalAppDataPath() => LocalAppDataPath;
    }
}
