using System;

namespace WPFPropertiesPanel.DeviceFrames
{
    /// <summary>
    /// The outcome of one import run of DeviceFrameImporter.
    /// </summary>
    public class ImportFinishedEventArgs : EventArgs
    {
        public bool Success { get; set; }
        public bool Error { get; set; }
        public string Message { get; set; }
        public bool FromAssetStore { get; set; }
        public bool ShowImportResultMessage { get; set; }
    }
}
