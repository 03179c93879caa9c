/*
 * The cursor magnify view model. Size, zoom, shadow, softness, ease-in and ease-out each pair with
 * an IsXRevertable flag and a RevertXCommand, alongside a revert-all command and updates for
 * revertable property sets and ease arguments.
 */
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	public interface ICursorMagnifyViewModel
	{
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        double Size { get; set; }

        bool IsSizeRevertable { get; set; }

        double Zoom { get; set; }

        bool IsZoomRevertable { get; set; }

        double Shadow { get; set; }

        bool IsShadowRevertable { get; set; }

        double Softness { get; set; }

        bool IsSoftnessRevertable { get; set; }

        double EaseIn { get; set; }

        /// <summary>
        /// Read-only, as is IsEaseOutRevertable; the other four revertable flags are settable.
        /// </summary>
        bool IsEaseInRevertable { get; }

        double EaseOut { get; set; }

        bool IsEaseOutRevertable { get; }

        ICommand RevertAllCommand { get; }

        ICommand RevertSizeCommand { get; }

        ICommand RevertZoomCommand { get; }

        ICommand RevertShadowCommand { get; }

        ICommand RevertSoftnessCommand { get; }

        ICommand RevertEaseInCommand { get; }

        ICommand RevertEaseOutCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void UpdateEaseInOutProperties(EaseInOutEventArgs args);
    }
}
