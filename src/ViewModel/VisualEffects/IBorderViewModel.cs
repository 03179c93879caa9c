/*
 * Declares a border effect view model: color picker state and bypass sub-view-models, a
 * BorderColor with a swatch flag and a double BorderThickness. UpdateBorderRevertableProperties
 * takes PropertyType values, and BorderColorComponents returns a sequence of them.
 */
using System.Collections.Generic;
using System.Windows.Media;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IBorderViewModel
    {
        IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        bool ShowBorderColorSwatch { get; set; }

        Color BorderColor { get; set; }

        double BorderThickness { get; set; }

        void UpdateBorderRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        IEnumerable<PropertyType> BorderColorComponents();
    }
}
