/*
 * Exposes the size, intensity, duration and show-before settings of a left-click ripple effect to
 * a WPF properties panel and writes each change through to it under the matching Ripple property
 * key. Each setter forwards its value only when SetProperty returns true, fetching the
 * effect-category setter at that moment. UpdateRevertableProperties sets one flag per property,
 * and lazily cached commands revert a single property or the whole effect. Unlike the rings view
 * model, no value is scaled and there is no color, although the color services are still injected
 * and exposed.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Microsoft.Xaml.Behaviors;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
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
    /// Implements IHistoryFreezerProvider through the injected HistoryFreezer; the palette factory,
    /// color picker state and other services are only stored and exposed, and nothing in this class
    /// calls them.
    /// </summary>
    public class LeftClickRippleViewModel : ViewModelBase, ILeftClickRippleViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Every write and revert goes through _propertiesPanel, paired with a setter obtained from
        /// _getPropertySetterProvider on each call.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private double _size;
        private bool _isSizeRevertable;

        private double _intensity;
        private bool _isIntensityRevertable;

        private double _duration;
        private bool _isDurationRevertable;

        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        /// <summary>
        /// Each is filled on the first access to its command property and reused afterwards.
        /// </summary>
        private ICommand _revertAllCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertIntensityCommand;
        private ICommand _revertDurationCommand;
        private ICommand _revertShouldShowBeforeCommand;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public LeftClickRippleViewModel(IPropertiesPanel propertiesPanel,
                                       IGetPropertySetterProvider getPropertySetterProvider,
                                       IEffectModifier effectModifier,
                                       ITimelineSelectionState timelineSelectionState,
                                       IThemeColorPaletteFactory themeColorPaletteFactory,
                                       IColorPickerStateViewModel colorPickerStateViewModel,
                                       IHistoryFreezer historyFreezer,
                                       IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // Constructed rather than injected, after _propertiesPanel is assigned, so the null
            // check above also covers it.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        public EffectDef EffectDef => EffectCollections.LeftClickRippleDef;

        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Passed through as given; the panel receives exactly the value stored in
                    // _size.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RippleS, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        public double Intensity
        {
            get => _intensity;
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    // Intensity is stored under RippleA and sent without conversion.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RippleA, _intensity, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RippleD, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsDurationRevertable
        {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                // Setting null stores it but sends nothing, so the panel keeps whatever RippleB
                // held before.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    // true maps to 25 and false to 100, the same pair the rings effect uses for
                    // RingB; the cast cannot throw because HasValue was checked.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RippleB, ((bool)_shouldShowBefore) ? 25 : 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsShouldShowBeforeRevertable
        {
            get => _isShouldShowBeforeRevertable;
            set => SetProperty(ref _isShouldShowBeforeRevertable, value);
        }

        private void RevertAll()
        {
            // Four properties, matching the four settings above; a new setting must be added here,
            // to its own revert command and to UpdateRevertableProperties to be fully revertable.
            var properties = new List<PropertyType>()
            {
                PropertyType.RippleS,
                PropertyType.RippleA,
                PropertyType.RippleD,
                PropertyType.RippleB
            };

            // Reverts the whole effect by a string literal name rather than through EffectDef.
            _propertiesPanel.RevertEffect("LeftClickRipple", properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// The can-execute delegate always returns true, so the command never reports itself
        /// disabled, whatever the revertable flags say.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll, () => true));

        public ICommand RevertSizeCommand => _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RippleS, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertIntensityCommand => _revertIntensityCommand ?? (_revertIntensityCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RippleA, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertDurationCommand => _revertDurationCommand ?? (_revertDurationCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RippleD, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ?? (_revertShouldShowBeforeCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RippleB, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        /// <summary>
        /// Each flag is true only when its property appears in the list; an empty sequence clears
        /// all four, and a null one makes Contains throw ArgumentNullException.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsSizeRevertable = revertableProperties.Contains(PropertyType.RippleS);
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.RippleA);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.RippleD);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RippleB);
        }
    }
}
