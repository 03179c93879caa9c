/*
 * Shows the modal dialog for removing device frames. Each view model becomes a removable-file
 * entry, and the list goes with the file service and the device-frame texts into a file remover
 * dialog; the dialog's modal result is returned.
 */
using System;
using System.Collections.Generic;
using CommonFilesInterfaces.Dialogs;
using SystemInterface.IO;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Dialogs;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFrameDialogDisplayer : IDeviceFrameDialogDisplayer
    {
        private readonly IFile _file;

        public DeviceFrameDialogDisplayer(IFile file)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        public bool ShowRemoveDeviceFramesDialog(IEnumerable<DeviceFrameViewModel> deviceFrames)
        {
            var removableFiles = new List<RemovableFile>();
            // Entries keep the input order, and an empty sequence still opens the dialog with an
            // empty list.
            foreach (var df in deviceFrames)
            {
                removableFiles.Add(new RemovableFile(df.Name, df.Source, df.IsRemovable));
            }

            var reusableDialogContent = new FileRemoverDialog(
                new FileRemoverDialogViewModel(_file, new ReusableDialogWrapper(),
                    removableFiles, new DeviceFrameFileRemoverDialogTextProvider()));
            return WPFSharedFiles.Dialogs.ReusableDialog.ShowModal(reusableDialogContent, false);
        }

    }
}
