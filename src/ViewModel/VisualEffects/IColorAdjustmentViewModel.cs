/*
 * Declares a color adjustment view model: a bypass sub-view-model and three double settings, plus
 * update methods taking ease-in/out arguments, revertable or indeterminate PropertyType values,
 * and blending range parameters.
 */
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IColorAdjustmentViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        double ColorAdjustmentBrightness { get; set; }

        double ColorAdjustmentContrast { get; set; }

        double ColorAdjustmentSaturation { get; set; }

        void UpdateColorAdjustmentEaseInOutProperties(EaseInOutEventArgs args);

        void UpdateColorAdjustmentRevertableProperties(IEnumerable<PropertyType> properties);

        void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties);

        /// <summary>
        /// The channel parameter is a bare int, while brightness parameters take a PropertyType and
        /// a double value; UpdateBlendingRangePreset takes nothing.
        /// </summary>
        void UpdateBlendingRangeChannelParameters(int value);

        void UpdateBlendingRangeBrightnessParameters(PropertyType propertyType, double value);

        void UpdateBlendingRangePreset();
    }
}
