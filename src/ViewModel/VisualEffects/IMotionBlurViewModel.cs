/*
 * Declares a motion blur view model: a bypass sub-view-model, a double Intensity with its settable
 * revertable flag, and UpdateRevertableProperties taking PropertyType values.
 */
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IMotionBlurViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        double Intensity { get; set; }

        bool IsIntensityRevertable { get; set; }

    }
}
