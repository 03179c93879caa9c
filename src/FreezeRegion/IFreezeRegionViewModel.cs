/*
 * Declares a region shape enum and the freeze region view model contract. It covers shape,
 * inversion, rotation, corner radius, a nullable end-frame freeze flag, blend and opacity, with
 * updates for indeterminate and revertable property sets and ease arguments.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.FreezeRegion
{
    /// <summary>
    /// A separate type from the BlurRegion Shapes enum, even though both have the same members.
    /// </summary>
    public enum Shapes
    {
        Oval,
        Rectangle,
        None
    }

    public interface IFreezeRegionViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        Shapes Shape { get; set; }

        bool? Invert { get; set; }

        double Rotation { get; set; }

        double CornerRadius { get; set; }

        bool? FreezeEndFrame { get; set; }

        double Blend { get; set; }

        double Opacity { get; set; }

        void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties);

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        void UpdateEaseInOutProperties(EaseInOutEventArgs args);
    }
}
