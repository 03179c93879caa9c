/*
 * Declares what a scope click effect view model exposes to its view: a bypass sub-view-model, a
 * color with a swatch flag, three double settings and a three-state ShouldShowBefore. Every
 * editable value has a settable Is...Revertable flag and a matching Revert command, with
 * RevertAllCommand beside them and UpdateRevertableProperties receiving PropertyType values.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public interface IRightClickScopeViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        Color Color { get; set; }

        bool ShouldShowColorSwatch { get; set; }

        bool IsColorRevertable { get; set; }

        double Opacity { get; set; }

        bool IsOpacityRevertable { get; set; }

        double Size { get; set; }

        bool IsSizeRevertable { get; set; }

        double Duration { get; set; }

        bool IsDurationRevertable { get; set; }

        /// <summary>
        /// bool? admits null as well as true and false.
        /// </summary>
        bool? ShouldShowBefore { get; set; }

        bool IsShouldShowBeforeRevertable { get; set; }

        ICommand RevertAllCommand { get; }

        ICommand RevertColorCommand { get; }

        ICommand RevertOpacityCommand { get; }

        ICommand RevertSizeCommand { get; }

        ICommand RevertDurationCommand { get; }

        ICommand RevertShouldShowBeforeCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
