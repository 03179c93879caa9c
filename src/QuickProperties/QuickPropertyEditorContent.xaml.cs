/*
 * Dialog content for the quick property editor; its bindings resolve against the view model passed
 * in, which becomes its DataContext.
 */
using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.QuickProperties
{
    public partial class QuickPropertyEditorContent : ReusableDialogContent
    {
        public QuickPropertyEditorContent(QuickPropertyEditorViewModel quickPropertyEditorViewModel)
        {
            InitializeComponent();

            DataContext = quickPropertyEditorViewModel;
        }
    }
}
