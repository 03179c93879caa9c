/*
 * Exposes intensity with its revertable flag and revert command, plus an update from
 * SpotlightOrPixelateEventArgs.
 */
using System.Windows.Input;
using InteropDependencies.Annotations;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
	public interface ISpotlightOrPixelateViewModel
    {
        double Intensity { get; set; }
        bool IsIntensityRevertable { get; set; }
        ICommand RevertIntensityCommand { get; }

        void UpdateProperties(SpotlightOrPixelateEventArgs args);
    }
}
