/*
 * Exposes the editable settings of a left-click rings effect to a WPF properties panel and writes
 * each user change through to it. Each setting has a backing field and a setter that, when
 * SetProperty returns true, converts the value and sends it under a PropertyType key with the
 * effect-category setter. Each setting also has a revertable flag and a lazily built revert
 * command. UpdateRevertableProperties is public and turns a list of revertable property keys into
 * those flags. Color is split into three channels scaled to 0–1, opacity is divided by 100, and
 * the three-state show-before choice maps to 25 or 100.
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
using System.Windows.Media;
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
    /// Implements IHistoryFreezerProvider through the HistoryFreezer property set by the
    /// constructor; the other injected services are only stored and exposed as read-only
    /// properties.
    /// </summary>
    public class LeftClickRingsViewModel : ViewModelBase, ILeftClickRingsViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Every write and revert goes to this panel, paired with a setter fetched from
        /// _getPropertySetterProvider at the moment of the call rather than cached.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Each setting keeps a backing value and a revertable flag; the flags change only through
        /// UpdateRevertableProperties or their own public setters.
        /// </summary>
        private Color _color;
        private bool _isColorRevertable;

        private double _opacity;
        private bool _isOpacityRevertable;

        private double _size;
        private bool _isSizeRevertable;

        private double _width;
        private bool _isWidthRevertable;

        private double _duration;
        private bool _isDurationRevertable;

        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        /// <summary>
        /// Each revert command is created on the first read of its property and cached here, so
        /// later reads return the same instance.
        /// </summary>
        private ICommand _revertAllCommand;
        private ICommand _revertColorCommand;
        private ICommand _revertOpacityCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertWidthCommand;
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
        public LeftClickRingsViewModel(IPropertiesPanel propertiesPanel,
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
            // Built here rather than injected; it relies on _propertiesPanel already being
            // assigned above, and on EffectDef, which is computed and so usable inside the
            // constructor.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        public EffectDef EffectDef => EffectCollections.LeftClickRingsDef;

        public Color Color
        {
            get => _color;
            set
            {
                if (SetProperty(ref _color, value))
                {
                    // Each 0–255 channel is divided by 255 into a 0–1 double, with R, G and B sent
                    // as RingHap, RingVap and RingSap; for example R = 128 gives 128 / 255 ≈
                    // 0.502. The alpha channel is not sent.
                    var propertyToValueMap = new Dictionary<PropertyType, double>
                    {
                        {PropertyType.RingHap, value.R / (double)byte.MaxValue},
                        {PropertyType.RingVap, value.G / (double)byte.MaxValue},
                        {PropertyType.RingSap, value.B / (double)byte.MaxValue}
                    };

                    // All three channels go in one call rather than three separate writes.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(propertyToValueMap, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        /// <summary>
        /// Starts true; nothing in this class reads or changes it apart from the property itself.
        /// </summary>
        private bool _shouldShowColorSwatch = true;
        public bool ShouldShowColorSwatch
        {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }

        public bool IsColorRevertable
        {
            get => _isColorRevertable;
            set => SetProperty(ref _isColorRevertable, value);
        }

        public double Opacity
        {
            get => _opacity;
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // The stored value is divided by 100 before it is sent, so 50 reaches the
                    // panel as 0.5 while _opacity keeps 50.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RingVa, _opacity / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsOpacityRevertable
        {
            get => _isOpacityRevertable;
            set => SetProperty(ref _isOpacityRevertable, value);
        }

        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size, width and duration are sent unchanged, with no scaling.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RingS, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        public double Width
        {
            get => _width;
            set
            {
                if (SetProperty(ref _width, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RingBw, _width, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsWidthRevertable
        {
            get => _isWidthRevertable;
            set => SetProperty(ref _isWidthRevertable, value);
        }

        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RingD, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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
                // A null value is stored, but nothing is sent, so the panel keeps its previous
                // RingB value.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    // true is sent as 25 and false as 100; the cast cannot throw because HasValue
                    // was checked first.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RingB, ((bool)_shouldShowBefore) ? 25 : 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsShouldShowBeforeRevertable
        {
            get => _isShouldShowBeforeRevertable;
            set => SetProperty(ref _isShouldShowBeforeRevertable, value);
        }

        /// <summary>
        /// Returns a new list of the three channel properties on each call; RevertAll,
        /// RevertColorCommand and UpdateRevertableProperties all use it, so they stay in step.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType>()
            {
                PropertyType.RingHap,
                PropertyType.RingVap,
                PropertyType.RingSap
            };
        }

        private void RevertAll()
        {
            // Concat is lazy, so the five scalar properties followed by the three color channels
            // are only combined when RevertEffect enumerates the sequence.
            var properties = new List<PropertyType>()
            {
                PropertyType.RingVa,
                PropertyType.RingS,
                PropertyType.RingBw,
                PropertyType.RingD,
                PropertyType.RingB
            }.Concat(ColorProperties());

            // The whole effect is named by a string literal, while the single-property reverts
            // pass only property keys.
            _propertiesPanel.RevertEffect("LeftClickRings", properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// The can-execute delegate always returns true, so the command never reports itself
        /// disabled, whatever the revertable flags say.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll, () => true));

        /// <summary>
        /// Reverts all three channel properties in one call, matching how the Color setter writes
        /// them together.
        /// </summary>
        public ICommand RevertColorCommand => _revertColorCommand ?? (_revertColorCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertOpacityCommand => _revertOpacityCommand ?? (_revertOpacityCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RingVa, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertSizeCommand => _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RingS, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertWidthCommand => _revertWidthCommand ?? (_revertWidthCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RingBw, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertDurationCommand => _revertDurationCommand ?? (_revertDurationCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RingD, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ?? (_revertShouldShowBeforeCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RingB, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        /// <summary>
        /// Color counts as revertable if any one of its three channels is in the list; each other
        /// flag maps to one property. An empty sequence clears all six flags, and a null one makes
        /// the LINQ calls throw ArgumentNullException. The sequence is enumerated again for each
        /// flag, so a lazy query is re-run.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.RingVa);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.RingD);
            IsWidthRevertable = revertableProperties.Contains(PropertyType.RingBw);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.RingS);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RingB);
        }
    }
}
