/*
 * Imports device frames or copies their files from sequences of strings, and declares an
 * ImportFinished event carrying ImportFinishedEventArgs.
 */
using System;
using System.Collections.Generic;

namespace WPFPropertiesPanel.DeviceFrames
{
    public interface IDeviceFrameImporter
    {
        void ImportDeviceFrames(IEnumerable<string> deviceFrames);
        void CopyDeviceFrameFiles(IEnumerable<string> deviceFrameFiles);
        event EventHandler<ImportFinishedEventArgs> ImportFinished;
    }
}
