/*
 * Backs the properties panel for the left-click target cursor effect. Each value property stores
 * its new value through SetProperty. Only when that call returns true does it convert the value to
 * a double and send it to the properties panel, using the EffectData setter fetched fresh from the
 * provider on each write. The revert commands send property types back through the provider's
 * revert setter. UpdateRevertableProperties is handed the set of property types that can currently
 * be reverted and turns it into the Is...Revertable flags, one per control. The three colour
 * channels are handled as a single unit throughout, through ColorProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;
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
    /// Exposes its injected collaborators as read-only properties so the view can reach them. It
    /// also serves as an IHistoryFreezerProvider by handing out the HistoryFreezer it was given.
    /// </summary>
    public class LeftClickTargetViewModel : ViewModelBase, ILeftClickTargetViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Every value write and every revert in this class goes through this panel.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Asked for a new setter on every write or revert, rather than holding one setter for the
        /// object's lifetime.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider
            ;
        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public LeftClickTargetViewModel(IPropertiesPanel propertiesPanel
            , IGetPropertySetterProvider getPropertySetterProvider
            , IEffectModifier effectModifier
            , ITimelineSelectionState timelineSelectionState
            , IThemeColorPaletteFactory themeColorPaletteFactory, IColorPickerStateViewModel colorPickerStateViewModel
            , IHistoryFreezer historyFreezer
            , IPresetableEffectViewModel presetableEffectViewModel
            )
        {
            // Each dependency is checked here, so a missing one fails at construction instead of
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
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? 
                                        throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // EffectDef is an expression-bodied property that reads a static definition, so it can
            // already be used this early in the constructor.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);

            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Returns the same shared definition on every read, and the bypass wrapper is built from
        /// it.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.LeftClickTargetDef;

        /// <summary>
        /// Starts as true. It is a display flag only and is never written to the properties panel.
        /// </summary>
        private bool _shouldShowColorSwatch = true;

        private Color _color;
        public Color Color
        {
            get => _color;
            set
            {
                if (SetProperty(ref _color, value))
                {
                    // Each channel is scaled from 0–255 down to 0–1. For example, R = 255 gives
                    // 1.0 and G = 51 gives 0.2. The alpha channel is not sent.
                    Dictionary<PropertyType, double> propertiesToChange = new Dictionary<PropertyType, double>
                    {
                        {PropertyType.LeftClickTargetColor_R, _color.R / 255.0},
                        {PropertyType.LeftClickTargetColor_G, _color.G / 255.0},
                        {PropertyType.LeftClickTargetColor_B, _color.B / 255.0}
                    };

                    // All three channels go to the panel in one call, so they change together
                    // rather than as three separate edits.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(propertiesToChange, 
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectData));
                }
            }
        }

        public bool ShouldShowColorSwatch
        {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }

        private bool _isColorRevertable;
        public bool IsColorRevertable
        {
            get => _isColorRevertable;
            set => SetProperty(ref _isColorRevertable, value);
        }

        private double _opacity;
        public double Opacity
        {
            get => _opacity;
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // The stored value is divided by 100 before it is sent. For example, a UI
                    // value of 50 reaches the panel as 0.5.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTargetOpacity, _opacity / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectData));
                }
            }
        }

        private bool _isOpacityRevertable;
        public bool IsOpacityRevertable
        {
            get => _isOpacityRevertable;
            set => SetProperty(ref _isOpacityRevertable, value);
        }

        private double _size;
        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Sent unscaled, exactly as stored.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTargetSizeFactor, _size,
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

        private int _rings;
        public int Rings
        {
            get => _rings;
            set
            {
                if (SetProperty(ref _rings, value))
                {
                    // The int is widened to double for the panel. For example, 3 rings is sent as
                    // 3.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTargetRings, _rings,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectData));
                }
            }
        }

        private bool _isRingsRevertable;
        public bool IsRingsRevertable
        {
            get => _isRingsRevertable;
            set => SetProperty(ref _isRingsRevertable, value);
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
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTargetSeconds, _duration,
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
                        // true is written as 25.0 and false as 100.0. These are the only two
                        // values this setter ever sends.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTargetShowBefore,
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

        /// <summary>
        /// A new list of the three channel types is built on each call. RevertAll,
        /// RevertColorCommand and UpdateRevertableProperties all rely on it, so the colour is
        /// reverted and flagged as one unit.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType>()
            {
                PropertyType.LeftClickTargetColor_R,
                PropertyType.LeftClickTargetColor_G,
                PropertyType.LeftClickTargetColor_B,
            };
        }

        private void RevertAll()
        {
            // The five non-colour types are joined with the three colour channels, so eight
            // property types in total go to the effect-level revert.
            IEnumerable<PropertyType> propertyTypes = Enumerable.Concat(new List<PropertyType>
            {
                PropertyType.LeftClickTargetOpacity,
                PropertyType.LeftClickTargetSizeFactor,
                PropertyType.LeftClickTargetRings,
                PropertyType.LeftClickTargetSeconds,
                PropertyType.LeftClickTargetShowBefore
            }, ColorProperties());

            // Passes the effect's name string along with the types and the revert setter.
            _propertiesPanel.RevertEffect("LeftClickTarget", propertyTypes,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// The command is created on first access and reused after that. Its can-execute always
        /// returns true, so the button is never disabled by the command itself.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??
                                            (_revertAllCommand = new RelayCommand(RevertAll, () => true));

        private ICommand _revertColorCommand;
        public ICommand RevertColorCommand => _revertColorCommand ??
                                            (_revertColorCommand = new RelayCommand(() =>
                                                {
                                                    // All three channels are reverted together, matching
                                                    // how the Color setter writes them together.
                                                    _propertiesPanel.RevertPropertyValues(ColorProperties(),
                                                        _getPropertySetterProvider.GetRevertPropertySetter());
                                                }, () => true));

        private ICommand _revertOpacityCommand;
        public ICommand RevertOpacityCommand => _revertOpacityCommand ??
                                              (_revertOpacityCommand = new RelayCommand(() =>
                                                  {
                                                      // This and each command below reverts a single
                                                      // property type, using the same lazy-creation
                                                      // pattern and an always-true can-execute.
                                                      _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickTargetOpacity,
                                                          _getPropertySetterProvider.GetRevertPropertySetter());
                                                  }, () => true));

        private ICommand _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ??
                                              (_revertSizeCommand = new RelayCommand(() =>
                                                  {
                                                      _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickTargetSizeFactor,
                                                          _getPropertySetterProvider.GetRevertPropertySetter());
                                                  }, () => true));

        private ICommand _revertRingsCommand;
        public ICommand RevertRingsCommand => _revertRingsCommand ??
                                             (_revertRingsCommand = new RelayCommand(() =>
                                                 {
                                                     _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickTargetRings,
                                                         _getPropertySetterProvider.GetRevertPropertySetter());
                                                 }, () => true));

        private ICommand _revertDurationCommand;
        public ICommand RevertDurationCommand => _revertDurationCommand ??
                                              (_revertDurationCommand = new RelayCommand(() =>
                                                  {
                                                      _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickTargetSeconds,
                                                          _getPropertySetterProvider.GetRevertPropertySetter());
                                                  }, () => true));

        private ICommand _revertShouldShowBeforeCommand;
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??
                                              (_revertShouldShowBeforeCommand = new RelayCommand(() =>
                                                  {
                                                      _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickTargetShowBefore,
                                                          _getPropertySetterProvider.GetRevertPropertySetter());
                                                  }, () => true));

        /// <summary>
        /// Every flag is recomputed from the given set, so a property that is missing from it turns
        /// its flag off. For example, {LeftClickTargetColor_G, LeftClickTargetOpacity} sets
        /// IsColorRevertable and IsOpacityRevertable and clears the other four flags.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Colour counts as revertable if any one of its three channels is in the set.
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.LeftClickTargetOpacity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.LeftClickTargetSeconds);
            IsRingsRevertable = revertableProperties.Contains(PropertyType.LeftClickTargetRings);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.LeftClickTargetSizeFactor);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.LeftClickTargetShowBefore);
        }
    }
}
