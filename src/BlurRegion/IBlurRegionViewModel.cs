/*
 * Declares a region shape enum and the blur region view model contract. It covers shape,
 * inversion, rotation, corner radius, blur, feather, size, position, colour and opacity, plus
 * three update methods that take property-type sets or ease arguments.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Windows.Media;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.BlurRegion
{
    /// <summary>
    /// A separate type from the FreezeRegion Shapes enum, even though both have the same members,
    /// so one cannot be assigned to the other without a conversion.
    /// </summary>
    public enum Shapes
    {
        Oval,
        Rectangle,
        None
    }

    public interface IBlurRegionViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        Shapes Shape { get; set; }

        /// <summary>
        /// Nullable, so Invert can hold null as well as true and false.
        /// </summary>
        bool? Invert { get; set; }

        double Rotation { get; set; }

        double CornerRadius { get; set; }

        double Blur { get; set; }

        double Feather { get; set; }

        double Height { get; set; }

        double Width { get; set; }

        double PositionX { get; set; }

        double PositionY { get; set; }

        Color Color { get; set; }

        double Opacity { get; set; }

        void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties);

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        void UpdateEaseInOutProperties(EaseInOutEventArgs args);
    }
}
