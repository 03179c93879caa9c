/*
 * Backs the properties panel for the cursor spotlight effect: it holds the color, size, softness,
 * saturation, opacity, blur and ease values and sends each change to the injected
 * IPropertiesPanel. Numeric setters forward a new value only when SetProperty reports a change;
 * softness, saturation and opacity are scaled from percentages to fractions, while size and blur
 * pass unscaled. The color is split into red, green and blue channel properties sent in one call,
 * and ColorProperties groups those three so they can be reverted together and judged revertable as
 * one. Panel state comes back in through UpdateRevertableProperties and UpdateEaseInOutProperties,
 * which refresh the revertable flags and the ease values.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public class CursorSpotlightViewModel : ViewModelBase, ICursorSpotlightViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Target of every value change and revert request this view model makes.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the setter object that goes with each call:
        /// GetPropertySetter(PropertyCategory.Effect) for edits and GetRevertPropertySetter() for
        /// reverts, fetched anew for each operation.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Every argument is checked, and an ArgumentNullException naming the first null one is
        /// thrown before any helper is built.
        /// </summary>
        public CursorSpotlightViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider, Effects.IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState, Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory, IColorPickerStateViewModel colorPickerStateViewModel, InteropDependencies.Project.IHistoryFreezer historyFreezer, Presets.IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // EffectDef is expression-bodied and reads no instance state, so it is usable here;
            // the bypass view model is tied to the same panel and to the spotlight definition.
            BypassableEffectViewModel = new Effects.BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        
        /// <summary>
        /// These dependencies are only exposed; no member of this class calls them.
        /// </summary>
        public Effects.IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public Theming.Colors.IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public InteropDependencies.Project.IHistoryFreezer HistoryFreezer { get; }
        public Effects.IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public Presets.IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Evaluated on each read and returns the shared CursorSpotlightDef from EffectCollections.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.CursorSpotlightDef;

        public Color Color
        {
            get => _color;
            set
            {
                if (SetProperty(ref _color, value))
                {
                    // Each 0-255 byte channel is turned into a 0-1 fraction: a color with R 255, G
                    // 128, B 0 sends 1.0, about 0.502 and 0.0. The alpha channel is not sent.
                    var colorProperties = new Dictionary<PropertyType, double>()
                    {
                        {PropertyType.CursorSpotlightRed,value.R / 255.0},
                        {PropertyType.CursorSpotlightGreen,value.G / 255.0},
                        {PropertyType.CursorSpotlightBlue,value.B / 255.0}
                    };

                    // All three channels go in a single call with one setter, rather than as three
                    // separate property changes.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(colorProperties, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        private Color _color;

        /// <summary>
        /// Starts as true; no member of this class changes it, so any change comes from outside.
        /// </summary>
        public bool ShouldShowColorSwatch
        {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }
        private bool _shouldShowColorSwatch = true;

        /// <summary>
        /// Set by UpdateRevertableProperties, where it reflects whether any one of the three
        /// channel properties is revertable.
        /// </summary>
        public bool IsColorRevertable
        {
            get => _isColorRevertable;
            set => SetProperty(ref _isColorRevertable, value);
        }
        private bool _isColorRevertable;

        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size goes to the panel unscaled.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSpotlightSize, _size,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        private double _size;

        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }
        private bool _isSizeRevertable;

        public double Softness
        {
            get => _softness;
            set
            {
                if (SetProperty(ref _softness, value))
                {
                    // Softness is held as a percentage and sent as a fraction: 25 becomes 0.25.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSpotlightSoftness, _softness / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        private double _softness;

        public bool IsSoftnessRevertable
        {
            get => _isSoftnessRevertable;
            set => SetProperty(ref _isSoftnessRevertable, value);
        }
        private bool _isSoftnessRevertable;

        public double Saturation
        {
            get => _saturation;
            set
            {
                if (SetProperty(ref _saturation, value))
                {
                    // Same percentage-to-fraction scaling as softness: a saturation of 100 is sent
                    // as 1.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSpotlightSaturation, _saturation / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        private double _saturation;

        public bool IsSaturationRevertable
        {
            get => _isSaturationRevertable;
            set => SetProperty(ref _isSaturationRevertable, value);
        }
        private bool _isSaturationRevertable;

        public double Opacity
        {
            get => _opacity;
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // Opacity is scaled the same way: 80 is sent as 0.8.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSpotlightOpacity, _opacity / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        private double _opacity;

        public bool IsOpacityRevertable
        {
            get => _isOpacityRevertable;
            set => SetProperty(ref _isOpacityRevertable, value);
        }
        private bool _isOpacityRevertable;

        public double Blur
        {
            get => _blur;
            set
            {
                if (SetProperty(ref _blur, value))
                {
                    // Blur, like size, goes to the panel unscaled.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSpotlightBlur, _blur,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        private double _blur;

        public bool IsBlurRevertable
        {
            get => _isBlurRevertable;
            set => SetProperty(ref _isBlurRevertable, value);
        }
        private bool _isBlurRevertable;

        public double EaseIn
        {
            get => _easeIn;
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // Ease values use a dedicated call keyed by the effect name instead of the
                    // property-setter path used for the other properties.
                    _propertiesPanel.ChangeEffectEaseIn("CursorSpotlight", _easeIn);
                    // IsEaseInRevertable is computed from EaseIn and has no setter of its own, so
                    // its change has to be announced here for bound views to refresh.
                    OnPropertyChanged(nameof(IsEaseInRevertable));
                }
            }
        }
        /// <summary>
        /// True whenever EaseIn differs from the default, using exact double comparison.
        /// </summary>
        public bool IsEaseInRevertable => EaseIn != EffectPropertiesDefines.EaseInDefault;
        private double _easeIn;

        public double EaseOut
        {
            get => _easeOut;
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut("CursorSpotlight", _easeOut);
                    OnPropertyChanged(nameof(IsEaseOutRevertable));
                }
            }
        }
        public bool IsEaseOutRevertable => EaseOut != EffectPropertiesDefines.EaseOutDefault;
        private double _easeOut;

        /// <summary>
        /// Builds a new list on each call, so callers cannot change a shared instance; it is used
        /// by RevertAll, RevertColorCommand and UpdateRevertableProperties.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties() => new List<PropertyType>
        {
            PropertyType.CursorSpotlightRed,
            PropertyType.CursorSpotlightGreen,
            PropertyType.CursorSpotlightBlue
        };

        /// <summary>
        /// Restores size, softness, saturation, opacity, blur and the three color channels in one
        /// RevertEffect call; the sequence is built lazily by Concat and enumerated by the panel.
        /// Ease values are not included and are reset by their own commands.
        /// </summary>
        private void RevertAll()
        {
            IEnumerable<PropertyType> properties = new List<PropertyType>()
            {
                PropertyType.CursorSpotlightSize,
                PropertyType.CursorSpotlightSoftness,
                PropertyType.CursorSpotlightSaturation,
                PropertyType.CursorSpotlightOpacity,
                PropertyType.CursorSpotlightBlur
            }.Concat(ColorProperties());

            _propertiesPanel.RevertEffect("CursorSpotlight", properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }
        /// <summary>
        /// Created on first read and cached, so every read returns the same command instance; its
        /// can-execute check always returns true.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll, () => true));
        private ICommand _revertAllCommand;

        public ICommand RevertColorCommand => _revertColorCommand ?? (_revertColorCommand = new RelayCommand(()=>
        {
            // Reverts the three channels together, so the color is restored as a whole rather than
            // one channel at a time.
            _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));
        private ICommand _revertColorCommand;

        public ICommand RevertSizeCommand => _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(()=>
        {
            // Reverts only the size property, using the revert setter rather than the edit setter.
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorSpotlightSize, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));
        private ICommand _revertSizeCommand;

        public ICommand RevertSoftnessCommand => _revertSoftnessCommand ?? (_revertSoftnessCommand = new RelayCommand(()=>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorSpotlightSoftness, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));
        private ICommand _revertSoftnessCommand;

        public ICommand RevertSaturationCommand => _revertSaturationCommand ?? (_revertSaturationCommand = new RelayCommand(()=>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorSpotlightSaturation, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));
        private ICommand _revertSaturationCommand;

        public ICommand RevertOpacityCommand => _revertOpacityCommand ?? (_revertOpacityCommand = new RelayCommand(()=>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorSpotlightOpacity, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));
        private ICommand _revertOpacityCommand;

        public ICommand RevertBlurCommand => _revertBlurCommand ?? (_revertBlurCommand = new RelayCommand(()=>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorSpotlightBlur, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));
        private ICommand _revertBlurCommand;

        public ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new RelayCommand(()=>
        {
            // Sends the default straight to the panel; this command does not touch _easeIn, which
            // changes only through the EaseIn setter, for example from UpdateEaseInOutProperties.
            _propertiesPanel.ChangeEffectEaseIn("CursorSpotlight", EffectPropertiesDefines.EaseInDefault);
        }, () => true));
        private ICommand _revertEaseInCommand;

        public ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new RelayCommand(()=>
        {
            _propertiesPanel.ChangeEffectEaseOut("CursorSpotlight", EffectPropertiesDefines.EaseOutDefault);
        }, () => true));
        private ICommand _revertEaseOutCommand;

        /// <summary>
        /// Each flag becomes true only if its property type appears in the sequence; an empty
        /// sequence clears all six.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Any overlap counts: if only CursorSpotlightGreen is in the sequence, the
            // intersection has one element and the whole color is marked revertable.
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            IsSizeRevertable = revertableProperties.Contains(PropertyType.CursorSpotlightSize);
            IsSoftnessRevertable = revertableProperties.Contains(PropertyType.CursorSpotlightSoftness);
            IsSaturationRevertable = revertableProperties.Contains(PropertyType.CursorSpotlightSaturation);
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.CursorSpotlightOpacity);
            IsBlurRevertable = revertableProperties.Contains(PropertyType.CursorSpotlightBlur);
        }

        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            // Assigning through the setters means a differing value is also passed back to the
            // panel and raises the matching revertable notification; an equal value changes
            // nothing.
            EaseIn = args.CursorSpotlightEaseIn;
            EaseOut = args.CursorSpotlightEaseOut;
        }
    }
}
