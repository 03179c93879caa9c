/*
 * Holds the name and note of the selected placeholder media for binding, and sends each edited
 * value to the placeholder gate.
 */
using System;
using InteropDependencies.PlaceholderMedia;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.PlaceholderMedia
{
    public class PlaceholderMediaPropertiesViewModel : ViewModelBase, IPlaceholderMediaPropertiesViewModel
    {
        private readonly IPlaceholderMedia _placeholderMediaGate;
        private bool _multipleSelected;
        private string _name;
        private string _note;

        public PlaceholderMediaPropertiesViewModel(IPlaceholderMedia placeholderMediaGate)
        {
            // A null gate is rejected here, because both setters call it.
            _placeholderMediaGate = placeholderMediaGate ?? throw new ArgumentNullException(nameof(placeholderMediaGate));
        }

        public bool MultipleSelected
        {
            get => _multipleSelected;
            // This value is only stored and notified; unlike Name and Note, it is not sent to the
            // gate.
            set => SetProperty(ref _multipleSelected, value);
        }

        public string Name
        {
            get => _name;
            set
            {
                // SetProperty returns false for an unchanged value, so the gate is called only on
                // a real change. Note follows the same rule.
                if (SetProperty(ref _name, value))
                {
                    _placeholderMediaGate.ChangeSelectedPlaceholderName(value);
                }
            }
        }

        public string Note
        {
            get => _note;
            set
            {
                if (SetProperty(ref _note, value))
                {
                    _placeholderMediaGate.ChangeSelectedPlaceholderNote(value);
                }
            }
        }
    }
}
