/*
 * Declares a color tint view model: a bypass sub-view-model, light and dark tone colors each with
 * its own swatch flag, and double Intensity and Desaturate. Update methods take revertable or
 * indeterminate PropertyType values, ease-in/out arguments and blending range parameters.
 */
using System.Collections.Generic;
using System.Windows.Media;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IColorTintViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        bool ShowLightToneColorSwatch { get; set; }

        bool ShowDarkToneColorSwatch { get; set; }

        Color LightToneColor { get; set; }

        Color DarkToneColor { get; set; }

        double Intensity { get; set; }

        double Desaturate { get; set; }

        void UpdateColorTintRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        void UpdateEaseInOutProperties(EaseInOutEventArgs args);

        void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties);

        /// <summary>
        /// Channel comes as an int; brightness as a PropertyType with a double; the preset update
        /// takes no arguments.
        /// </summary>
        void UpdateBlendingRangeChannelParameters(int value);

        void UpdateBlendingRangeBrightnessParameters(PropertyType propertyType, double value);

        void UpdateBlendingRangePreset();
    }
}
