/*
 * Holds one string constant, DeviceFrameFolder.
 */
namespace WPFPropertiesPanel.DeviceFrames
{
	public static class DeviceFrameDefines
	{
		public const string DeviceFrameFolder = "DeviceFrames";
	}
}
