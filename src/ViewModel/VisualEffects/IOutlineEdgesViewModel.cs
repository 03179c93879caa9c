/*
 * Declares an outline edges view model: a bypass sub-view-model, double Intensity and Desaturation
 * each with a settable revertable flag, and updates from ease-in/out arguments and revertable
 * PropertyType values.
 */
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IOutlineEdgesViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        void UpdateEaseInOutProperties(EaseInOutEventArgs args);

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        double Intensity { get; set; }

        double Desaturation { get; set; }

        bool IsIntensityRevertable { get; set; }

        bool IsDesaturationRevertable { get; set; }

    }
}
