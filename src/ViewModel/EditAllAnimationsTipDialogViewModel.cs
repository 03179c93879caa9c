/*
 * Sets up a reusable dialog as a yes/no tip with a checkbox and no window close button, taking its
 * header and button texts from resources.
 */
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.ViewModel
{
    internal class EditAllAnimationsTipDialogViewModel : ReusableDialogViewModel
    {
        public EditAllAnimationsTipDialogViewModel()
        {
            HeaderText = Resources.IDS_EditAllAnimations_Tip_HeaderText;
            ShowWindowCloseButton = false;
            ShowCheckbox = true;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            PrimaryButtonText = Resources.IDS_Yes;
            SecondaryButtonText = Resources.IDS_No;
        }
    }
}
