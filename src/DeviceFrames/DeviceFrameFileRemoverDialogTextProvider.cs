/*
 * Supplies the device-frame wording for the shared file remover dialog: the header, confirmation
 * message, selection label, in-use tooltip and default-removal warning are each read from the
 * localized resources every time they are accessed.
 */
using WPFCommonFiles.Dialogs;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFrameFileRemoverDialogTextProvider : IFileRemoverDialogTextProvider
    {
        public string HeaderText => WPFElementsRes.Properties.Resources.IDS_Remove_Device_Frames;
        public string ConfirmationDialogMessage => WPFElementsRes.Properties.Resources.IDS_Remove_Device_Frames_Confirmation_Message;
        public string SelectToRemoveLabel => WPFElementsRes.Properties.Resources.IDS_Select_Device_Frames_To_Be_Removed;
        public string FileInUseToolTip => WPFElementsRes.Properties.Resources.IDS_ToolTip_Device_Frame_In_Use;
        public string WarningForDefault => WPFElementsRes.Properties.Resources.IDS_Default_Device_Frames_Removed;
    }
}
