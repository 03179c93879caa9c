/*
 * Connects the Colorize effect's colour picker and intensity slider in the properties panel to the
 * editor's values. A colour change is split into four channels, each scaled to 0..1, and all four
 * are sent in one panel call. An intensity change goes to the owned BlendingRangeViewModel rather
 * than straight to the panel. The Update methods convert editor values back into a Color and a
 * percentage, then assign them through the same setters. They also set the revert flags and
 * forward the blending-range data. The string "Colorize" is the effect key in every panel and
 * blending-range call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Project;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.BlendingRange;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFCommonFiles.Helpers;
using Theming.Colors;
using System.Windows.Input;
using WPFPropertiesPanel.Helpers;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// Exposes the injected history freezer, which is also shared with the blending-range view
    /// model.
    /// </summary>
    public class ColorizeViewModel : ViewModelBase, IColorizeViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public ColorizeViewModel(
            ITimelineSelectionState timelineSelectionState,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetter,
            IHistoryFreezer historyFreezer,
            IProgramInfoGate programInfoGate,
            IColorPickerStateViewModel colorPickerStateViewModel,
            IEffectModifier effectModifier,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            // The program-info gate is only null-checked and then passed to the blending-range
            // view model; it is not stored.
            if (programInfoGate == null)
            {
                throw new ArgumentNullException(nameof(programInfoGate));
            }
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
            // The effect key here must match the "Colorize" key used in the ease and revert calls.
            BlendingRangeViewModel = new BlendingRangeViewModel(
                "Colorize",
                _propertiesPanel,
                _getPropertySetterProvider,
                programInfoGate,
                HistoryFreezer,
                true);
        }

        public ITimelineSelectionState TimelineSelectionState { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IEffectModifier EffectModifier { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public EffectDef EffectDef => WPFCommonFiles.Effects.EffectCollections.ColorizeDef;
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IBlendingRangeViewModel BlendingRangeViewModel { get; }

        public IHistoryFreezer HistoryFreezer { get; }

        /// <summary>
        /// Both flags are computed by exact comparison with the defaults, and the ease setters
        /// raise their change notices.
        /// </summary>
        public bool ShowColorizeEaseOutRevertButton => !(ColorizeEaseOut == EffectPropertiesDefines.EaseOutDefault);

        public bool ShowColorizeEaseInRevertButton => !(ColorizeEaseIn == EffectPropertiesDefines.EaseInDefault);

        /// <summary>
        /// True when any one of the four colour channels is in the editor's revertable list.
        /// </summary>
        private bool _isColorizeColorRevertable;
        public bool IsColorizeColorRevertable
        {
            get => _isColorizeColorRevertable;
            set => SetProperty(ref _isColorizeColorRevertable, value);
        }

        private bool _isIntensityRevertable;
        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        /// <summary>
        /// The field initializer does not run the setter, so Green is only a display value until
        /// the first real change is sent.
        /// </summary>
        private Color _colorizeColor = Colors.Green;
        public Color ColorizeColor
        {
            get => _colorizeColor;
            set
            {
                if (SetProperty(ref _colorizeColor, value))
                {
                    // Sends all four channels as a batch. It also raises a change notice for
                    // IsColorizeColorRevertable, whose value is not changed here.
                    ChangeColorizeColor();
                    OnPropertyChanged(nameof(IsColorizeColorRevertable));
                }
            }
        }

        /// <summary>
        /// Default true; this class only stores the flag and never changes it.
        /// </summary>
        private bool _showColorizeColorSwatch = true;
        public bool ShowColorizeColorSwatch {
            get => _showColorizeColorSwatch;
            set => SetProperty(ref _showColorizeColorSwatch, value);
        }

        private double _intensity;
        public double Intensity
        {
            get => _intensity;
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    // Intensity is handed to the blending-range view model rather than sent to the
                    // panel here.
                    BlendingRangeViewModel.UpdateIntensityParameter(value);
                    OnPropertyChanged(nameof(IsIntensityRevertable));
                }
            }
        }

        /// <summary>
        /// These forward blending-range updates unchanged.
        /// </summary>
        public void UpdateBlendingRangeChannelParameters(int value) => BlendingRangeViewModel.UpdateChannelParameter(value);
        public void UpdateBlendingRangeBrightnessParameters(PropertyType propertyType, double value) => BlendingRangeViewModel.UpdateBrightnessParameter(propertyType, value);

        public void UpdateBlendingRangePreset() => BlendingRangeViewModel.UpdatePreset();

        private double _colorizeEaseIn;
        public double ColorizeEaseIn
        {
            get => _colorizeEaseIn;
            set
            {
                if (SetProperty(ref _colorizeEaseIn, value))
                {
                    // The ease value is sent without scaling, and the computed revert flag is
                    // refreshed with it.
                    _propertiesPanel.ChangeEffectEaseIn("Colorize", _colorizeEaseIn);
                    OnPropertyChanged(nameof(ShowColorizeEaseInRevertButton));
                }
            }
        }
        private double _colorizeEaseOut;
        public double ColorizeEaseOut
        {
            get => _colorizeEaseOut;
            set
            {
                if (SetProperty(ref _colorizeEaseOut, value))
                {
                    // Mirrors the ease-in setter, using the ease-out panel call and its own flag.
                    _propertiesPanel.ChangeEffectEaseOut("Colorize", _colorizeEaseOut);
                    OnPropertyChanged(nameof(ShowColorizeEaseOutRevertButton));
                }
            }
        }

        private void ChangeColorizeColor()
        {
            // Each byte is divided by 255.0, so 255 becomes 1.0, 128 about 0.502 and 0 becomes
            // 0.0. Alpha is sent alongside red, green and blue.
            var props = new Dictionary<PropertyType, double>
            {
                { PropertyType.ColorizeR, _colorizeColor.R / 255.0 },
                { PropertyType.ColorizeG, _colorizeColor.G / 255.0 },
                { PropertyType.ColorizeB, _colorizeColor.B / 255.0 },
                { PropertyType.ColorizeAlpha, _colorizeColor.A / 255.0 },
            };

            _propertiesPanel.ChangeEffectDoublePropertyValues(props, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Double));
        }

        /// <summary>
        /// Shows the editor's values: the colour from its four channels (0..1), the intensity as a percentage.
        /// </summary>
        public void UpdateColorizeDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // Only the red key is checked; alpha, green and blue are then read with the indexer,
            // so the caller supplies all four together. FromARGB takes alpha as its first
            // argument.
            if (doubleProps.ContainsKey(PropertyType.ColorizeR))
                ColorizeColor = DoublesToColorConverter.FromARGB(doubleProps[PropertyType.ColorizeAlpha], doubleProps[PropertyType.ColorizeR],
                                                                 doubleProps[PropertyType.ColorizeG], doubleProps[PropertyType.ColorizeB]);
            // Intensity is scaled to a percentage, so 0.4 shows as 40; a missing key leaves the
            // slider as it was.
            if (doubleProps.TryGetValue(PropertyType.ColorizeIntensity, out var intensity)) Intensity = intensity * 100;
        }

        public void UpdateColorizeRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Any overlap with the four channel types is enough to mark the colour as revertable.
            IsColorizeColorRevertable = revertableProperties.Intersect(ColorizeColorComponents()).Any();

            IsIntensityRevertable = revertableProperties.Contains(PropertyType.ColorizeIntensity);

            // The same list is forwarded so the blending-range view model can set its own flags.
            BlendingRangeViewModel.UpdateRevertableProperties(revertableProperties);
        }

        public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties) => BlendingRangeViewModel.UpdateIndeterminateProperties(indeterminateProperties);

        public void UpdateColorizeEaseInOutProperties(EaseInOutEventArgs args)
        {
            // Assigning through the setters sends any changed ease value back to the panel.
            ColorizeEaseIn = args.ColorizeEaseIn;
            ColorizeEaseOut = args.ColorizeEaseOut;
        }

        public ICommand RevertColorizeCommand => _revertColorizeCommand ?? (_revertColorizeCommand = new RelayCommand(RevertColorize));
        private ICommand _revertColorizeCommand;
        private void RevertColorize()
        {
            // リバート時にエフェクトを適用する範囲の調整を行ってるパラメータも戻したいかはわからないが、加えておく
            var properties = new List<PropertyType>() { PropertyType.ColorizeIntensity }
                .Concat(ColorizeColorComponents())
                .Concat(EffectHelper.GetBlendingRangeParameters("Colorize"));

            _propertiesPanel.RevertEffect(
                "Colorize",
                properties,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Returns a new list on each call, so callers cannot change a shared instance.
        /// </summary>
        private List<PropertyType> ColorizeColorComponents()
        {
            return new List<PropertyType>()
            {
                PropertyType.ColorizeR,
                PropertyType.ColorizeG,
                PropertyType.ColorizeB,
                PropertyType.ColorizeAlpha
            };
        }

        private ICommand _revertColorizeColorCommand;
        /// <summary>
        /// Reverts all four channels in one call, matching the way ChangeColorizeColor sends them.
        /// </summary>
        public ICommand RevertColorizeColorCommand => _revertColorizeColorCommand ?? (_revertColorizeColorCommand = new RelayCommand(() =>
            _propertiesPanel.RevertPropertyValues(ColorizeColorComponents(), _getPropertySetterProvider.GetRevertPropertySetter())));

        private ICommand _revertIntensityCommand;
        /// <summary>
        /// Reverts only intensity through the panel, and the slider updates when the editor reports
        /// the new value.
        /// </summary>
        public ICommand RevertIntensityCommand => _revertIntensityCommand ?? (_revertIntensityCommand = new RelayCommand(() =>
            _propertiesPanel.RevertPropertyValue(PropertyType.ColorizeIntensity, _getPropertySetterProvider.GetRevertPropertySetter())));

        private ICommand _revertColorizeEaseInCommand;
        /// <summary>
        /// Unlike the colour-adjustment view model, these ease commands ask the panel to revert
        /// rather than sending a default value.
        /// </summary>
        public ICommand RevertColorizeEaseInCommand => _revertColorizeEaseInCommand ?? (_revertColorizeEaseInCommand = new RelayCommand(() =>
            _propertiesPanel.RevertEffectEaseIn("Colorize")));

        private ICommand _revertColorizeEaseOutCommand;
        public ICommand RevertColorizeEaseOutCommand => _revertColorizeEaseOutCommand ?? (_revertColorizeEaseOutCommand = new RelayCommand(() =>
            _propertiesPanel.RevertEffectEaseOut("Colorize")));
    }
}
