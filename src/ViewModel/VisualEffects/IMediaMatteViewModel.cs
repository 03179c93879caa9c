/*
 * Declares a media matte view model: a bypass sub-view-model, a double Intensity, an int Mode, and
 * updates taking indeterminate or revertable PropertyType values and ease-in/out arguments.
 */
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public interface IMediaMatteViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        double Intensity { get; set; }

        /// <summary>
        /// Mode is a plain int.
        /// </summary>
        int Mode { get; set; }

        void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties);

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        void UpdateEaseInOutProperties(EaseInOutEventArgs args);
    }
}
