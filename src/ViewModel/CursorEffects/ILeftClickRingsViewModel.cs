/*
 * Declares click sound types and the left click rings view model. Color, opacity, size, width,
 * duration and ShouldShowBefore each pair with a settable IsXRevertable flag and a RevertXCommand.
 * Alongside these sit a revert-all command, a colour swatch visibility flag and a revertable
 * properties update.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    /// <summary>
    /// Unknown comes last, so default(ClickSoundType) is MouseClick, not Unknown.
    /// </summary>
    public enum ClickSoundType
    {
        MouseClick,
        LaptopClick,
        Unknown
    }

    public interface ILeftClickRingsViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        Color Color { get; set; }

        bool ShouldShowColorSwatch { get; set; }

        bool IsColorRevertable { get; set; }

        double Opacity { get; set; }

        bool IsOpacityRevertable { get; set; }

        double Size { get; set; }

        bool IsSizeRevertable { get; set; }

        double Width { get; set; }

        bool IsWidthRevertable { get; set; }

        double Duration { get; set; }

        bool IsDurationRevertable { get; set; }

        bool? ShouldShowBefore { get; set; }

        bool IsShouldShowBeforeRevertable { get; set; }

        ICommand RevertAllCommand { get; }

        ICommand RevertColorCommand { get; }

        ICommand RevertOpacityCommand { get; }

        ICommand RevertSizeCommand { get; }

        ICommand RevertWidthCommand { get; }

        ICommand RevertDurationCommand { get; }

        ICommand RevertShouldShowBeforeCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
