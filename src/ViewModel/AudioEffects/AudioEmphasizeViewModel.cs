/*
 * Backs the emphasize audio effect's controls. Each setter stores the new amount, ramp time or
 * ramp position and, only when it really changed, sends it to the properties panel with a setter
 * fetched from the provider for the effect category. Bypassing the effect is handled by a separate
 * view model built for the emphasize definition. Values are pushed one way only; nothing here
 * reads them back from the panel.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    public class AudioEmphasizeViewModel : ViewModelBase, IAudioEmphasizeViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private double _emphasizeAmount;
        private double _rampInTime;
        private double _rampOutTime;
        private int _currentRampValue;

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public AudioEmphasizeViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            // Built once with the emphasize effect definition and kept for this view model's
            // lifetime.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectCollections.EmphasizeDef);
        }

        public double EmphasizeAmount
        {
            get
            {
                return _emphasizeAmount;
            }
            set
            {
                // SetProperty returns true only on a real change, so binding the same value again
                // does not call the panel.
                if (SetProperty(ref _emphasizeAmount, value, nameof(EmphasizeAmount)))
                {
                    ChangeValue(PropertyType.EmphasizeAmount, _emphasizeAmount);
                }
            }
        }

        /// <summary>
        /// Seconds.
        /// </summary>
        public double RampInTime
        {
            get
            {
                return _rampInTime;
            }
            set
            {
                if (SetProperty(ref _rampInTime, value, nameof(RampInTime)))
                {
                    ChangeValue(PropertyType.EmphasizeRampInTime, _rampInTime);
                }
            }
        }

        public double RampOutTime
        {
            get
            {
                return _rampOutTime;
            }
            set
            {
                if (SetProperty(ref _rampOutTime, value, nameof(RampOutTime)))
                {
                    // Ramp out is sent under its own property type, so the in and out times change
                    // independently.
                    ChangeValue(PropertyType.EmphasizeRampOutTime, _rampOutTime);
                }
            }
        }

        /// <summary>
        /// A RampPosition, as an int.
        /// </summary>
        public int CurrentRampValue
        {
            get
            {
                return _currentRampValue;
            }
            set
            {
                if (SetProperty(ref _currentRampValue, value, nameof(CurrentRampValue)))
                {
                    // The ramp position goes through the int call rather than ChangeValue, which
                    // only sends doubles.
                    _propertiesPanel.ChangeEffectIntPropertyValue(PropertyType.EmphasizeRampPosition, _currentRampValue, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        /// <summary>
        /// Shared by the three double setters; a fresh property setter is requested from the
        /// provider on every call rather than cached.
        /// </summary>
        private void ChangeValue(PropertyType propertyType, double value)
        {
            _propertiesPanel.ChangeEffectDoublePropertyValue(propertyType, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
        }

        /// <summary>
        /// The emphasize section has no revert controls, so there is nothing to record.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
        }
    }
}
