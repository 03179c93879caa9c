/*
 * Connects the cursor smoothing section to the editor. Each value setter stores the value locally
 * and, only when it changed, sends it to the editor through IPropertiesPanel with the setter the
 * provider gives for PropertyCategory.Effect. The indeterminate and revertable flags are set from
 * outside and only change what the view shows. The revert commands go through the provider's
 * revert setter instead. The bypass switch is a separate BypassableEffectViewModel built on the
 * same effect definition. UpdateCursorSmoothingRevertableProperties is how the editor's list of
 * revertable properties reaches the revert buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.CursorSmoothing
{
    /// <summary>
    /// View model for the cursor smoothing effect. Easing is sent as EaseInOutQuad when on and Linear when off, lingering
    /// as 1 or 0; a null Easing or Lingering (a mixed selection) sends nothing.
    /// </summary>
    public class CursorSmoothingViewModel : ViewModelBase, ICursorSmoothingViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public CursorSmoothingViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            // Built once in the constructor from EffectDef, so the bypass switch and
            // RevertCursorSmoothingCommand address the same effect model name.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
        }

        public EffectDef EffectDef => EffectCollections.CursorSmoothingDef;

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        private bool _isEasingIndeterminate;
        public bool IsEasingIndeterminate
        {
            get => _isEasingIndeterminate;
            set
            {
                // Flipping the flag changes what Easing returns (null versus the stored value), so
                // a change notice for Easing is raised too. The stored _easing is not touched and
                // shows again once the flag is cleared.
                if (SetProperty(ref _isEasingIndeterminate, value))
                {
                    OnPropertyChanged(nameof(Easing));
                }
            }
        }

        private bool _isEasingRevertable;
        public bool IsEasingRevertable
        {
            get => _isEasingRevertable;
            set => SetProperty(ref _isEasingRevertable, value);
        }

        private bool _easing;
        public bool? Easing
        {
            get => IsEasingIndeterminate ? (bool?)null : _easing;
            set
            {
                // A null from the view is dropped, and so is a value equal to the stored one, so
                // the editor is only called on a real change. This setter never clears
                // IsEasingIndeterminate; that flag only changes through its own setter.
                if (value.HasValue && SetProperty(ref _easing, value.Value))
                {
                    var easing = _easing ? CursorSmoothingEasingType.EaseInOutQuad : CursorSmoothingEasingType.Linear;
                    // The setter is fetched from the provider on every call rather than cached, so
                    // whatever setter the provider hands out for PropertyCategory.Effect at that
                    // moment is the one used.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSmoothingEasing, (double)easing, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isLingeringIndeterminate;
        public bool IsLingeringIndeterminate
        {
            get => _isLingeringIndeterminate;
            set
            {
                // Same pairing as IsEasingIndeterminate: the value Lingering returns depends on
                // this flag, so Lingering is notified as well.
                if (SetProperty(ref _isLingeringIndeterminate, value))
                {
                    OnPropertyChanged(nameof(Lingering));
                }
            }
        }

        private bool _lingering;
        public bool? Lingering
        {
            get => IsLingeringIndeterminate ? (bool?)null : _lingering;
            set
            {
                if (value.HasValue && SetProperty(ref _lingering, value.Value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSmoothingLingering, _lingering ? 1 : 0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isDelayRevertable;
        public bool IsDelayRevertable
        {
            get => _isDelayRevertable;
            set => SetProperty(ref _isDelayRevertable, value);
        }

        private double _delay;
        public double Delay
        {
            get => _delay;
            set
            {
                // Delay and Duration have no indeterminate state. The double goes to the editor
                // unchanged, with no range check here, whenever it differs from the stored one.
                if (SetProperty(ref _delay, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSmoothingDelay, _delay, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isDurationRevertable;
        public bool IsDurationRevertable
        {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        private double _duration;
        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSmoothingDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private ICommand _revertEasingCommand;
        /// <summary>
        /// Created on first access and reused after that, so every read returns the same command
        /// instance. Reverting goes straight to the editor through the revert setter and leaves the
        /// local _easing as it is.
        /// </summary>
        public ICommand RevertEasingCommand => _revertEasingCommand ?? (_revertEasingCommand = new RelayCommand(() =>
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorSmoothingEasing, _getPropertySetterProvider.GetRevertPropertySetter())));

        private ICommand _revertLingeringCommand;
        public ICommand RevertLingeringCommand => _revertLingeringCommand ?? (_revertLingeringCommand = new RelayCommand(() =>
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorSmoothingLingering, _getPropertySetterProvider.GetRevertPropertySetter())));

        private ICommand _revertCursorSmoothingCommand;
        /// <summary>
        /// Reverts the whole effect. The editor is given the effect's model name and the four
        /// property types from SmoothingProperties, in the order easing, lingering, delay,
        /// duration.
        /// </summary>
        public ICommand RevertCursorSmoothingCommand => _revertCursorSmoothingCommand ?? (_revertCursorSmoothingCommand = new RelayCommand(() =>
            _propertiesPanel.RevertEffect(EffectDef.ModelName, SmoothingProperties(), _getPropertySetterProvider.GetRevertPropertySetter())));

        private static IEnumerable<PropertyType> SmoothingProperties() => new List<PropertyType>
        {
            PropertyType.CursorSmoothingEasing,
            PropertyType.CursorSmoothingLingering,
            PropertyType.CursorSmoothingDelay,
            PropertyType.CursorSmoothingDuration
        };

        public void UpdateCursorSmoothingRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // The sequence is copied once, so the three Contains checks do not enumerate the
            // caller's sequence three times. A property missing from it clears its flag, so an
            // empty sequence hides every revert button this method controls.
            var properties = revertableProperties.ToList();
            IsEasingRevertable = properties.Contains(PropertyType.CursorSmoothingEasing);
            IsDelayRevertable = properties.Contains(PropertyType.CursorSmoothingDelay);
            IsDurationRevertable = properties.Contains(PropertyType.CursorSmoothingDuration);
        }
    }
}
