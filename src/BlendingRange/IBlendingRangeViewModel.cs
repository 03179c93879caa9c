/*
 * Contract for feeding blending range state in from outside: the channel as an int, brightness per
 * property type, a shared intensity, preset matching and clearing, and the revertable and
 * indeterminate property sets.
 */
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.BlendingRange
{
    public interface IBlendingRangeViewModel
    {
        void UpdateChannelParameter(int value);
        void UpdateBrightnessParameter(PropertyType propertyType, double value);
        void UpdateIntensityParameter(double value);
        void UpdatePreset();
        void SetPresetNull();
        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties);
    }
}
