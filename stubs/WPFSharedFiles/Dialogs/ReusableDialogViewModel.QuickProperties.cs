// Stand-in for the maker's WPFSharedFiles.Dialogs reusable dialog: its help button.
using System.Windows.Input;
using Prism.Commands;

namespace WPFSharedFiles.Dialogs
{
    public partial class ReusableDialogViewModel
    {
        private ICommand _helpCommand;

        public bool ShowHelpButton { get; set; }

        public ICommand HelpCommand => _helpCommand ?? (_helpCommand = new DelegateCommand(ShowHelp));

        protected virtual void ShowHelp()
        {
        }
    }
}
