/*
 * Models one pointer of a blending range, holding a brightness and an optional intensity. Both are
 * shown as percentages and written to the properties panel as fractions. Each real change is
 * divided by 100 and sent with a setter from IGetPropertySetterProvider for the pointer's
 * category, so 40 becomes 0.4. Flags fixed at construction say whether it is a start pointer, a
 * shadow, and whether intensity may change. NextPointer and BuddyPointer are links set after
 * construction.
 */
using InteropDependencies.PropertiesPanel;
using Prism.Mvvm;
using System;
using System.Diagnostics;
using WPFCommonFiles.BlendingRange;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.BlendingRange
{
    [DebuggerDisplay("Brightness: {Brightness}; Intensity: {Intensity}")]
    public class BlendingRangePointer : BindableBase, IBlendingRangePointer
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _propertySetterProvider;
        private readonly PropertyType _intensityPropertyType;
        private readonly PropertyCategory _propertyCategory;

        private double _brightness;
        private double _intensity;

        public BlendingRangePointer(bool isIntensityCompatible, bool hasIntensity, bool isStartPointer, bool isShadow, PropertyType brightnessPropertyType, PropertyType intensityPropertyType, PropertyCategory propertyCategory, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider propertySetterProvider)
        {
            // Intensity is editable only when both flags are true.
            CanChangeIntensity = isIntensityCompatible & hasIntensity;
            // A pointer that is intensity-compatible but in a range without intensity starts at
            // 100. It stays at 100 because the Intensity setter ignores writes when
            // CanChangeIntensity is false; every other pointer starts at 0.
            if (isIntensityCompatible && !hasIntensity)
                _intensity = 100;
            IsStartPointer = isStartPointer;
            IsShadow = isShadow;
            BrightnessPropertyType = brightnessPropertyType;
            _intensityPropertyType = intensityPropertyType;
            _propertyCategory = propertyCategory;
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
        }

        public double Brightness
        {
            get => _brightness;
            set
            {
                // Only a real change is sent, as a fraction, for example 25 becomes 0.25.
                if (SetProperty(ref _brightness, value))
                    _propertiesPanel.ChangeEffectDoublePropertyValue(BrightnessPropertyType, value / 100, _propertySetterProvider.GetPropertySetter(_propertyCategory));
            }
        }

        public double Intensity
        {
            get => _intensity;
            set
            {
                // When CanChangeIntensity is false, assignments are dropped without notification
                // or a panel call.
                if (CanChangeIntensity && SetProperty(ref _intensity, value))
                    _propertiesPanel.ChangeEffectDoublePropertyValue(_intensityPropertyType, value / 100, _propertySetterProvider.GetPropertySetter(_propertyCategory));
            }
        }

        public PropertyType BrightnessPropertyType { get; }
        public bool CanChangeIntensity { get; }
        public bool IsStartPointer { get; }
        public bool IsShadow { get; }
        /// <summary>
        /// Both links stay null until assigned from outside.
        /// </summary>
        public IBlendingRangePointer NextPointer { get; set; }
        public IBlendingRangePointer BuddyPointer { get; set; }
    }
}
