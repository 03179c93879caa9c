/*
 * Tracks whether a collapsible properties section is open, starting expanded. The toggle command
 * flips IsExpanded; it is created once on first read and can always execute.
 */
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel
{
    public class PropertiesExpander : ViewModelBase, IPropertiesExpander
    {
        private bool _isExpanded = true;

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetProperty(ref _isExpanded, value); }
        }

        private void ToggleExpander()
        {
            IsExpanded = !IsExpanded;
        }

        private ICommand _toggleExpanderCommand;
        public ICommand ToggleExpanderCommand
        {
            get
            {
                return _toggleExpanderCommand ?? (_toggleExpanderCommand = new RelayCommand(
                    ToggleExpander,
                    () => true
                ));
            }
        }
    }
}
