/*
 * Declares a drop shadow view model: color picker state and bypass sub-view-models, a color with a
 * swatch flag, a quick Direction angle with its own visibility flag, and offset, angle, opacity
 * and blur as doubles.
 */
using System.Collections.Generic;
using System.Windows.Media;
using InteropDependencies.PropertiesPanel;
using WPFCommonControls;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IDropShadowViewModel
    {
        IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        bool ShowDropShadowColorSwatch { get; set; }

        /// <summary>
        /// Typed as Direction, separate from the double DropShadowAngle below.
        /// </summary>
        Direction QuickDropShadowAngle { get; set; }

        bool ShowQuickDropShadowAngle { get; set; }

        Color DropShadowColor { get; set; }

        double DropShadowOffset { get; set; }

        double DropShadowAngle { get; set; }

        double DropShadowOpacity { get; set; }

        double DropShadowBlur { get; set; }

        void UpdateDropShadowRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        void UpdateDropShadowEaseInOutProperties(EaseInOutEventArgs args);

        /// <summary>
        /// Returns a List of PropertyType values; UpdateDropShadowRevertableProperties takes any
        /// sequence of them.
        /// </summary>
        List<PropertyType> DropShadowColorComponents();
    }
}
