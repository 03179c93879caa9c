/*
 * Declares a spotlight view model: bypass and color picker state sub-view-models, a color with a
 * swatch flag, and brightness, focus and opacity as doubles. It also takes ease-in/out arguments
 * and revertable PropertyType values.
 */
using System.Collections.Generic;
using System.Windows.Media;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface ISpotlightViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        bool ShowSpotlightColorSwatch { get; set; }

        Color Spotlight_Color { get; set; }

        double Spotlight_Brightness { get; set; }

        double Spotlight_Focus { get; set; }

        double Spotlight_Opacity { get; set; }

        void UpdateEaseInOutProperties(EaseInOutEventArgs args);

        /// <summary>
        /// Returns a List of PropertyType values.
        /// </summary>
        List<PropertyType> SpotlightColorComponents();

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
