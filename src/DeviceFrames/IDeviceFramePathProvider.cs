/*
 * Exposes a single read-only FilePath string.
 */
namespace WPFPropertiesPanel.DeviceFrames
{
    public interface IDeviceFramePathProvider
    {
        string FilePath { get; }
    }
}
