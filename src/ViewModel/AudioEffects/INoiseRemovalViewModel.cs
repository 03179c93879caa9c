/*
 * A noise removal view model whose sensitivity and amount doubles each have a settable revertable
 * flag and a revert command. The training type has a read-only revertable flag, with commands to
 * analyze and revert training. It also has a revert-all command and updates from a training name
 * string and from revertable property types.
 */
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
	public interface INoiseRemovalViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        double Sensitivity { get; set; }

        bool IsSensitivityRevertable { get; set; }

        double Amount { get; set; }

        bool IsAmountRevertable { get; set; }

        NoiseTrainingType NoiseTrainingType { get; set; }

        bool IsNoiseTrainingTypeRevertable { get; }

        ICommand RevertAllCommand { get; }

        ICommand RevertSensitivityCommand { get; }

        ICommand RevertAmountCommand { get; }

        ICommand AnalyzedTrainingCommand { get; }

        ICommand RevertAnalyzedTrainingCommand { get; }

        void UpdateNoiseTrainingType(string noiseTrainingName);

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
