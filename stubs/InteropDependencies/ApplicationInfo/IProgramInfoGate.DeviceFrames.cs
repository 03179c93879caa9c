// Stand-in for the host's IProgramInfoGate: the folders of the device frames.
namespace InteropDependencies.ApplicationInfo
{
    public partial interface IProgramInfoGate
    {
        /// <summary>The device frames that come with the program.</summary>
        string GetDeviceFrameFolder();
        /// <summary>The device frames the user imported or downloaded.</summary>
        string GetDownloadedDeviceFrameFolder();
        /// <summary>The program's folder of the user's local application data, named with the program's version.</summary>
        string GetCamtasiaLocalAppDataPath();
    }
}
