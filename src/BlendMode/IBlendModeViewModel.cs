/*
 * Contract for a blend mode panel view model. It covers bypass state, intensity, a nullable invert
 * flag and the chosen blend mode. It also has calls that push blending range channel, brightness
 * and preset updates into the view model, along with the panel's indeterminate, revertable and
 * ease in/out changes.
 */
using System.Collections.Generic;
using Prism.Mvvm;
using WPFCommonFiles.BlendMode;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.BlendingRange;
using WPFPropertiesPanel.Effects;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.BlendMode
{
    public interface IBlendModeViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        double Intensity { get; set; }
        void UpdateBlendMode(Modes mode);
        bool? Invert { get; set; }
        void UpdateBlendingRangeChannelParameters(int value);
        void UpdateBlendingRangeBrightnessParameters(PropertyType propertyType, double value);
        void UpdateBlendingRangePreset();
        void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties);
        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
        void UpdateEaseInOutProperties(EaseInOutEventArgs args);
    }
}
