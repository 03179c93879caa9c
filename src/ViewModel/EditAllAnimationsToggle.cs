using System;
using System.Windows.Input;
using WPFCommonFiles.EditAllAnimations;
using WPFCommonViewModel.Command;
using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// The section headers' edit-all-animations button: it turns the editor's edit-all-animations mode on or off.
    /// Turning it on first shows the tip, until the person ticks the tip's check box; No leaves the mode off.
    /// </summary>
    public class EditAllAnimationsToggle
    {
        private readonly IEditAllAnimationsViewModel _editAllAnimationsViewModel;
        private readonly IReusableDialogDisplayer _dialogDisplayer;
        private bool _showTip = true;
        private ICommand _editAllAnimationsToggledCommand;

        public EditAllAnimationsToggle(IEditAllAnimationsViewModel editAllAnimationsViewModel, IReusableDialogDisplayer dialogDisplayer)
        {
            _editAllAnimationsViewModel = editAllAnimationsViewModel ?? throw new ArgumentNullException(nameof(editAllAnimationsViewModel));
            _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
        }

        public ICommand EditAllAnimationsToggledCommand =>
            _editAllAnimationsToggledCommand ?? (_editAllAnimationsToggledCommand = new RelayCommand(ToggleEditAllAnimations));

        private void ToggleEditAllAnimations()
        {
            bool editAllAnimations = !_editAllAnimationsViewModel.EditAllAnimations;
            if (editAllAnimations && _showTip)
            {
                var tip = new EditAllAnimationsTipDialogViewModel();
                editAllAnimations = _dialogDisplayer.ShowModal(tip) == true;
                _showTip = !tip.IsChecked;
            }
            _editAllAnimationsViewModel.EditAllAnimations = editAllAnimations;
        }
    }
}
