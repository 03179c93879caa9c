/*
 * Declares a rounded corners view model: a bypass sub-view-model, one double radius shared by four
 * independent bool corner flags, and UpdateRoundedCornersRevertableProperties taking PropertyType
 * values.
 */
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IRoundedCornersViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        /// <summary>
        /// A single radius, whichever of the four corner flags are set.
        /// </summary>
        double CornerRoundingRadius { get; set; }

        bool CornerRoundingTopLeft { get; set; }

        bool CornerRoundingTopRight { get; set; }

        bool CornerRoundingBottomLeft { get; set; }

        bool CornerRoundingBottomRight { get; set; }

        void UpdateRoundedCornersRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
