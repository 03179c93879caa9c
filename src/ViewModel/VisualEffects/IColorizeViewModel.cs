/*
 * Declares a colorize view model: color picker state and bypass sub-view-models, a color with a
 * swatch flag and a double Intensity. Update methods take revertable or indeterminate PropertyType
 * values, ease-in/out arguments and blending range parameters.
 */
using System.Collections.Generic;
using System.Windows.Media;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IColorizeViewModel
    {
        IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        bool ShowColorizeColorSwatch { get; set; }

        Color ColorizeColor { get; set; }

        double Intensity { get; set; }

        void UpdateColorizeRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        void UpdateColorizeEaseInOutProperties(EaseInOutEventArgs args);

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
