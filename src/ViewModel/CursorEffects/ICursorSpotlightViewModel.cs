/*
 * The cursor spotlight view model. Color, size, softness, saturation, opacity, blur, ease-in and
 * ease-out each pair with an IsXRevertable flag and a RevertXCommand. There is also a revert-all
 * command, a colour swatch visibility flag, and updates for revertable property sets and ease
 * arguments.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	public interface ICursorSpotlightViewModel
	{
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        Color Color { get; set; }

        bool ShouldShowColorSwatch { get; set; }

        bool IsColorRevertable { get; set; }

        double Size { get; set; }

        bool IsSizeRevertable { get; set; }

        double Softness { get; set; }

        bool IsSoftnessRevertable { get; set; }

        double Saturation { get; set; }

        bool IsSaturationRevertable { get; set; }

        double Opacity { get; set; }

        bool IsOpacityRevertable { get; set; }

        double Blur { get; set; }

        bool IsBlurRevertable { get; set; }

        double EaseIn { get; set; }

        /// <summary>
        /// Read-only like IsEaseOutRevertable, while the six other revertable flags have setters.
        /// </summary>
        bool IsEaseInRevertable { get; }

        double EaseOut { get; set; }

        bool IsEaseOutRevertable { get; }

        ICommand RevertAllCommand { get; }

        ICommand RevertColorCommand { get; }

        ICommand RevertSizeCommand { get; }

        ICommand RevertSoftnessCommand { get; }

        ICommand RevertSaturationCommand { get; }

        ICommand RevertOpacityCommand { get; }

        ICommand RevertBlurCommand { get; }

        ICommand RevertEaseInCommand { get; }

        ICommand RevertEaseOutCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void UpdateEaseInOutProperties(EaseInOutEventArgs args);
    }
}
