/*
 * Builds and returns a list of DeviceFrameViewModel instances.
 */
using System.Collections.Generic;

namespace WPFPropertiesPanel.DeviceFrames
{
    public interface IDeviceFramePopulator
    {
        List<DeviceFrameViewModel> PopulateDeviceFrames();
    }
}
