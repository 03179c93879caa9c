/*
 * A device frames view model with a bypass view model and an indeterminate frame-type flag. Its
 * methods initialize and populate the frames, select a frame by its model name, record the last
 * frame name and update revertable properties. Removing frames comes with a CanRemoveDeviceFrames
 * query.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.DeviceFrames
{
    public interface IDeviceFramesViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        bool IsDeviceFrameTypeIndeterminate { get; set; }

        void PopulateDeviceFrames();

        void UpdateDeviceFrameRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        void SetDeviceFrame(string deviceFrameNameInModel);

        void SetLastDeviceFrameName(string lastDeviceFrameName);

        void RemoveDeviceFrames();

        bool CanRemoveDeviceFrames();

        void Initialize();
    }
}
