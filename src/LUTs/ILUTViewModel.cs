/*
 * A LUT effect view model with bypass state, an intensity value and a file source update by name.
 * It also takes indeterminate and revertable property updates, and blending range updates for the
 * channel as an int, brightness per property type as a double, and the preset.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.LUTs
{
	public interface ILUTViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        double Intensity { get; set; }

		void UpdateFileSource(string fileName);

		void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties);

		void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);

		void UpdateBlendingRangeChannelParameters(int value);
		void UpdateBlendingRangeBrightnessParameters(PropertyType propertyType, double value);

        void UpdateBlendingRangePreset();
    }
}
