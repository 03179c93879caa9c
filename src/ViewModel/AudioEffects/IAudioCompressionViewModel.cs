/*
 * Declares variation presets and the audio compression view model. Ratio, threshold and gain are
 * ints, each with a settable revertable flag and its own revert command. It adds a preset
 * selection with a read-only editable flag, volume variations, a revert-all command, and update
 * and clear methods.
 */
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    /// <summary>
    /// Custom is the first member, so it is the default(VariationPresets) value.
    /// </summary>
    public enum VariationPresets
    {
        Custom,
        Low,
        Medium,
        High
    }

    public interface IAudioCompressionViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        IEnumerable<VolumeVariation> VolumeVariations { get; }

        int Ratio { get; set; }

        bool IsRatioRevertable { get; set; }

        int Threshold { get; set; }

        bool IsThresholdRevertable { get; set; }

        int Gain { get; set; }

        bool IsGainRevertable { get; set; }

        VariationPresets VariationPreset { get; set; }

        bool IsVariationPresetEditable { get; }

        ICommand RevertAllCommand { get; }

        ICommand RevertRatioCommand { get; }

        ICommand RevertThresholdCommand { get; }

        ICommand RevertGainCommand { get; }

        void UpdateVariationPreset();
        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void Clear();
    }
}
