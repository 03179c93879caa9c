/*
 * Holds whether the properties panel is open; it starts closed. It opens when a
 * FocusOnMarkerNameEvent is published, flips on TogglePropertiesCommand, and can be set directly
 * through IPropertiesPanelVisualState, as the view changer does.
 */
using Prism.Events;
using System;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.Events;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel
{
    public class PropertiesPanelVisualStateViewModel : ViewModelBase, IPropertiesPanelVisualState
    {
        private readonly IEventAggregator _eventAggregator;

        public PropertiesPanelVisualStateViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            // Subscribed in the constructor, so the marker event can only open the panel; nothing
            // here closes it except the toggle or a direct assignment.
            _eventAggregator.GetEvent<FocusOnMarkerNameEvent>().Subscribe(OpenPropertiesPanel);

            TogglePropertiesCommand = new RelayCommand(
                ToggleProperties,
                () => true
            );
        }

        public ICommand TogglePropertiesCommand { get; }

        private void ToggleProperties()
        {
            IsPanelOpen = !IsPanelOpen;
        }
        
        private bool _isPanelOpen;
        public bool IsPanelOpen
        {
            get => _isPanelOpen;
            set => SetProperty(ref _isPanelOpen, value);
        }

        private void OpenPropertiesPanel()
        {
            IsPanelOpen = true;
        }
    }
}
