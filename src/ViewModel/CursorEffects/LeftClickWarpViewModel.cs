/*
 * Backs the properties panel for the left-click warp cursor effect. Size, intensity, duration and
 * show-before each store their value through SetProperty. Only when that call returns true is the
 * value written to the properties panel, using the EffectData setter fetched from the provider on
 * each write. Lazily built commands revert either one property or the whole effect through the
 * provider's revert setter. UpdateRevertableProperties is given the currently revertable property
 * types and recomputes one flag per control from them. This effect has no colour, so there is no
 * channel grouping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    /// <summary>
    /// Exposes its injected collaborators as read-only properties for the view. It hands out its
    /// HistoryFreezer as an IHistoryFreezerProvider.
    /// </summary>
    public class LeftClickWarpViewModel : ViewModelBase, ILeftClickWarpViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Every write and revert in this class is routed to this panel.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Asked for a new setter on each write or revert.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public LeftClickWarpViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider, IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState, IThemeColorPaletteFactory themeColorPaletteFactory, 
            IColorPickerStateViewModel colorPickerStateViewModel, IHistoryFreezer historyFreezer, 
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Each dependency is checked here, so a missing one fails at construction rather than
            // at the first edit.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider =
                getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState =
                timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? 
                                       throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? 
                                        throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? 
                             throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? 
                                        throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // EffectDef reads a static definition, so it is usable here before the remaining setup
            // finishes.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);

            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Returns the same shared definition on every read.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.LeftClickWarpDef;

        private double _size;
        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Sent unscaled, exactly as stored. Unlike opacity in the target effect, no
                    // percent conversion is applied.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarpSizeFactor, _size,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectData));
                }
            }
        }

        private bool _isSizeRevertable;
        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        private double _intensity;
        public double Intensity
        {
            get => _intensity;
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    // Sent unscaled under the intensity property type.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarpIntensity, _intensity,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectData));
                }
            }
        }

        private bool _isIntensityRevertable;
        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        private double _duration;
        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Sent unscaled under the seconds property type.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarpSeconds, _duration,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectData));
                }
            }
        }

        private bool _isDurationRevertable;
        public bool IsDurationRevertable
        {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        private bool? _shouldShowBefore;
        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                if (SetProperty(ref _shouldShowBefore, value))
                {
                    // A null value is stored and raised to the view but never written, so the
                    // panel keeps its previous value.
                    if (_shouldShowBefore != null)
                    {
                        // true is written as 25.0 and false as 100.0, the same mapping the target
                        // effect uses.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarpShowBefore,
                            (bool) _shouldShowBefore ? 25.0 : 100.0,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectData));
                    }
                }
            }
        }

        private bool _isShouldShowBeforeRevertable;
        public bool IsShouldShowBeforeRevertable
        {
            get => _isShouldShowBeforeRevertable;
            set => SetProperty(ref _isShouldShowBeforeRevertable, value);
        }

        private void RevertAll()
        {
            // Lists all four property types this view model edits, so the effect-level revert
            // covers each control shown here.
            List<PropertyType> propertyTypes = new List<PropertyType>
            {
                PropertyType.LeftClickWarpSizeFactor,
                PropertyType.LeftClickWarpIntensity,
                PropertyType.LeftClickWarpSeconds,
                PropertyType.LeftClickWarpShowBefore
            };

            // Passes the effect's name string along with the four types and the revert setter.
            _propertiesPanel.RevertEffect("LeftClickWarp", propertyTypes, 
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// Created on first access and reused after that. Its can-execute is always true.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = 
                                                new RelayCommand(RevertAll, () => true));

        private ICommand _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ??
                                              (_revertSizeCommand = new RelayCommand(() =>
                                                  {
                                                      // This and each command below reverts one property
                                                      // type through a new revert setter, with an
                                                      // always-true can-execute.
                                                      _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickWarpSizeFactor,
                                                          _getPropertySetterProvider.GetRevertPropertySetter());
                                                  }, () => true));

        private ICommand _revertIntensityCommand;
        public ICommand RevertIntensityCommand => _revertIntensityCommand ??
                                              (_revertIntensityCommand = new RelayCommand(() =>
                                                  {
                                                      _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickWarpIntensity,
                                                          _getPropertySetterProvider.GetRevertPropertySetter());
                                                  }, () => true));

        private ICommand _revertDurationCommand;
        public ICommand RevertDurationCommand => _revertDurationCommand ??
                                              (_revertDurationCommand = new RelayCommand(() =>
                                                  {
                                                      _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickWarpSeconds,
                                                          _getPropertySetterProvider.GetRevertPropertySetter());
                                                  }, () => true));

        private ICommand _revertShouldShowBeforeCommand;
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??
                                              (_revertShouldShowBeforeCommand = new RelayCommand(() =>
                                                  {
                                                      _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickWarpShowBefore,
                                                          _getPropertySetterProvider.GetRevertPropertySetter());
                                                  }, () => true));

        /// <summary>
        /// All four flags are recomputed from the given set, so a type that is missing from it
        /// clears its flag. For example, {LeftClickWarpIntensity} sets only IsIntensityRevertable
        /// and clears Size, Duration and ShouldShowBefore.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsSizeRevertable = revertableProperties.Contains(PropertyType.LeftClickWarpSizeFactor);
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.LeftClickWarpIntensity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.LeftClickWarpSeconds);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.LeftClickWarpShowBefore);
        }
    }
}
