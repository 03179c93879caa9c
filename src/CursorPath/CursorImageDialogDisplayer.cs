/*
 * Shows a modal delete confirmation for a custom cursor image and returns the dialog result, which
 * DeleteCursorImage treats as the user's consent to remove it.
 */
using System.Windows;
using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorImageDialogDisplayer : ICursorImageDialogDisplayer
    {
        public bool ShowDeleteCursorImageConfirmation()
        {
            bool result = ReusableDialog.ShowModal(new CursorImageConfirmationDialog(WPFElementsRes.Properties.Resources.IDS_Delete_Cursor_Confirmation,
                WPFElementsRes.Properties.Resources.IDS_Delete), false);
            return result;
        }
    }
}
