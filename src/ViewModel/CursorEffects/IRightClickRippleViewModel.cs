/*
 * Declares what a colorless ripple click effect view model exposes: Size, Intensity and Duration
 * as doubles and a three-state ShouldShowBefore, each with a settable Is...Revertable flag and a
 * Revert command. A bypass sub-view-model, RevertAllCommand and UpdateRevertableProperties, which
 * takes PropertyType values, complete it.
 */
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface IRightClickRippleViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        double Size { get; set; }

        bool IsSizeRevertable { get; set; }

        double Intensity { get; set; }

        bool IsIntensityRevertable { get; set; }

        double Duration { get; set; }

        bool IsDurationRevertable { get; set; }

        /// <summary>
        /// bool?, so null is valid besides true and false.
        /// </summary>
        bool? ShouldShowBefore { get; set; }

        bool IsShouldShowBeforeRevertable { get; set; }

        ICommand RevertAllCommand { get; }

        ICommand RevertSizeCommand { get; }

        ICommand RevertIntensityCommand { get; }

        ICommand RevertDurationCommand { get; }

        ICommand RevertShouldShowBeforeCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
