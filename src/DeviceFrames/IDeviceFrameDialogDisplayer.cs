/*
 * Shows a dialog about removing the given device frames and returns a bool.
 */
using System.Collections.Generic;

namespace WPFPropertiesPanel.DeviceFrames
{
	public interface IDeviceFrameDialogDisplayer
	{
		bool ShowRemoveDeviceFramesDialog(IEnumerable<DeviceFrameViewModel> deviceFrames);
	}
}
