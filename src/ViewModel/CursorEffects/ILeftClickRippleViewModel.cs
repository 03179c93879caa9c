/*
 * The left click ripple view model. Size, intensity, duration and ShouldShowBefore each have a
 * settable IsXRevertable flag and a RevertXCommand, plus a revert-all command and a revertable
 * properties update.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	public interface ILeftClickRippleViewModel
	{
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        double Size { get; set; }

        bool IsSizeRevertable { get; set; }

        double Intensity { get; set; }

        bool IsIntensityRevertable { get; set; }

        double Duration { get; set; }

        bool IsDurationRevertable { get; set; }

        /// <summary>
        /// A nullable bool, so null is a valid third value beside true and false.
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
