/*
 * Declares what a click sound view model exposes: a read-only sequence of ClickSound choices, a
 * FileName and a double Volume, each with a settable Is...Revertable flag and its own Revert
 * command. RevertAllCommand, a PreviewCommand and UpdateRevertableProperties, which takes
 * PropertyType values, complete the contract.
 */
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface IRightClickSoundViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        IEnumerable<ClickSound> ClickSounds { get; }

        string FileName { get; set; }

        bool IsFileNameRevertable { get; set; }

        double Volume { get; set; }

        bool IsVolumeRevertable { get; set; }

        ICommand RevertAllCommand { get; }

        ICommand RevertFileNameCommand { get; }

        ICommand RevertVolumeCommand { get; }

        ICommand PreviewCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
