/*
 * Builds the content of a two-button confirmation dialog: the code-behind creates its view model
 * from the message and the primary button label, and the view model sets the shared dialog
 * options, with a Cancel second button and a cursor-image-delete header.
 */
using System.Windows;
using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Interaction logic for CursorImageConfirmationDialog.xaml
    /// </summary>
    public partial class CursorImageConfirmationDialog : ReusableDialogContent
    {
        public CursorImageConfirmationDialog(string content, string primaryButtonContent)
        {
            // The view model is assigned before InitializeComponent, so it is already in place
            // while the XAML is loaded.
            ViewModel = new CursorImageConfirmationViewModel(content, primaryButtonContent);
            InitializeComponent();
        }
    }

    /// <summary>
    /// The viewmodel for the CursorImageConfirmationDialog content.
    /// </summary>
    internal class CursorImageConfirmationViewModel : ReusableDialogViewModel
    {
        public string Content { get; private set; }

        public CursorImageConfirmationViewModel(string content, string primaryButtonContent)
        {
            // The close button and checkbox are hidden, so the user can only choose the primary
            // action or Cancel.
            ShowWindowCloseButton = false;
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            PrimaryButtonText = primaryButtonContent;
            SecondaryButtonText = WPFElementsRes.Properties.Resources.IDS_Cancel;
            HeaderText = WPFElementsRes.Properties.Resources.IDS_Cursor_Image_Delete;

            Content = content;
        }
    }
}
