/*
 * Connects the colour-adjustment sliders in the properties panel to the editor's effect values.
 * Brightness, contrast and saturation are kept in slider units, and each change is converted
 * before it is sent to the panel with a double property setter. The Update methods do the reverse
 * when the editor reports values, and those updates go through the same public setters. Revert
 * flags, indeterminate state and blending-range data arrive through the other Update methods, and
 * the blending-range parts are passed on to the owned BlendingRangeViewModel. The string
 * "ColorAdjustment" is the effect key in every panel and blending-range call, so all of them must
 * use the same spelling.
 */
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Effects;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.BlendingRange;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// Implements IHistoryFreezerProvider by exposing the injected freezer, which is the same
    /// instance given to the blending-range view model.
    /// </summary>
    public class ColorAdjustmentViewModel : ViewModelBase, IColorAdjustmentViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public ColorAdjustmentViewModel(
            ITimelineSelectionState timelineSelectionState,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IHistoryFreezer historyFreezer,
            IProgramInfoGate programInfoGate,
            IEffectModifier effectModifier,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            // The program-info gate is null-checked but not stored; it is used only to build the
            // blending-range view model below.
            if (programInfoGate == null)
            {
                throw new ArgumentNullException(nameof(programInfoGate));
            }
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // EffectDef reads a static definition and needs no constructor state, so it can be
            // read here before the other properties are set.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
            // The effect key here must match the "ColorAdjustment" key used in the ease and revert
            // calls further down.
            BlendingRangeViewModel = new BlendingRangeViewModel(
                "ColorAdjustment",
                _propertiesPanel,
                _getPropertySetterProvider,
                programInfoGate,
                HistoryFreezer,
                false);
        }

        public IHistoryFreezer HistoryFreezer { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }
        public IEffectModifier EffectModifier { get; }
        public EffectDef EffectDef => EffectCollections.ColorAdjustmentDef;
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IBlendingRangeViewModel BlendingRangeViewModel { get; }

        /// <summary>
        /// Holds the slider value, not the value the editor uses; the setter below scales it.
        /// </summary>
        private double _ColorAdjustmentBrightness;
        public double ColorAdjustmentBrightness
        {
            get => _ColorAdjustmentBrightness;
            set
            {
                // Nothing is sent to the panel when SetProperty reports no change. Brightness is
                // sent as slider/100, so a slider value of 25 becomes 0.25 and -50 becomes -0.5.
                if (SetProperty(ref _ColorAdjustmentBrightness, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.ColorAdjustmentBrightness,
                        value / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Double));
                }
            }
        }

        /// <summary>
        /// Set from the editor's list in UpdateColorAdjustmentRevertableProperties; setting it
        /// sends nothing to the panel.
        /// </summary>
        private bool _colorAdjustmentBrightnessRevertable;
        public bool ColorAdjustmentBrightnessRevertable
        {
            get => _colorAdjustmentBrightnessRevertable;
            set => SetProperty(ref _colorAdjustmentBrightnessRevertable, value);
        }

        private double _ColorAdjustmentContrast;
        public double ColorAdjustmentContrast
        {
            get => _ColorAdjustmentContrast;
            set
            {
                if (SetProperty(ref _ColorAdjustmentContrast, value))
                {
                    // Contrast is centred on 1.0 for the editor: slider 0 gives (0+100)/100 = 1.0,
                    // -100 gives 0.0 and 50 gives 1.5.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.ColorAdjustmentContrast,
                        (value + 100) / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Double));
                }
            }
        }

        private bool _colorAdjustmentContrastRevertable;
        public bool ColorAdjustmentContrastRevertable
        {
            get => _colorAdjustmentContrastRevertable;
            set => SetProperty(ref _colorAdjustmentContrastRevertable, value);
        }

        private double _ColorAdjustmentSaturation;
        public double ColorAdjustmentSaturation
        {
            get => _ColorAdjustmentSaturation;
            set
            {
                if (SetProperty(ref _ColorAdjustmentSaturation, value))
                {
                    // Uses the same offset as contrast, so a slider value of -100 sends 0.0 and a
                    // value of 0 sends 1.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.ColorAdjustmentSaturation,
                        (value + 100) / 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Double));
                }
            }
        }

        private bool _colorAdjustmentSaturationRevertable;
        public bool ColorAdjustmentSaturationRevertable
        {
            get => _colorAdjustmentSaturationRevertable;
            set => SetProperty(ref _colorAdjustmentSaturationRevertable, value);
        }

        private double _ColorAdjustmentEaseIn;
        public double ColorAdjustmentEaseIn
        {
            get => _ColorAdjustmentEaseIn;
            set
            {
                if(SetProperty(ref _ColorAdjustmentEaseIn, value))
                {
                    // The ease value is sent without scaling. Raising the change notice for the
                    // computed flag keeps the revert button in step with the new value.
                    _propertiesPanel.ChangeEffectEaseIn("ColorAdjustment", _ColorAdjustmentEaseIn);
                    OnPropertyChanged(nameof(ShowColorAdjustmentEaseInRevertButton));
                }
            }
        }

        /// <summary>
        /// Uses exact floating-point equality, so any value that differs from the default, however
        /// slightly, shows the button.
        /// </summary>
        public bool ShowColorAdjustmentEaseInRevertButton => !(ColorAdjustmentEaseIn == EffectPropertiesDefines.EaseInDefault);

        private double _ColorAdjustmentEaseOut;
        public double ColorAdjustmentEaseOut
        {
            get => _ColorAdjustmentEaseOut;
            set
            {
                if(SetProperty(ref _ColorAdjustmentEaseOut, value))
                {
                    // Mirrors the ease-in setter, using the ease-out panel call and its own flag.
                    _propertiesPanel.ChangeEffectEaseOut("ColorAdjustment", _ColorAdjustmentEaseOut);
                    OnPropertyChanged(nameof(ShowColorAdjustmentEaseOutRevertButton));
                }
            }
        }

        public bool ShowColorAdjustmentEaseOutRevertButton => !(ColorAdjustmentEaseOut == EffectPropertiesDefines.EaseOutDefault);

        /// <summary>
        /// Because this assigns through the public setters, a value that differs from the current
        /// one is also sent back to the panel; an equal value is skipped.
        /// </summary>
        public void UpdateColorAdjustmentEaseInOutProperties(EaseInOutEventArgs args)
        {
            ColorAdjustmentEaseIn = args.ColorAdjustmentEaseIn;
            ColorAdjustmentEaseOut = args.ColorAdjustmentEaseOut;
        }

        /// <summary>
        /// Shows the editor's values in the sliders' units, the reverse of what the setters send.
        /// </summary>
        public void UpdateColorAdjustmentDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // Each key is optional, and a missing one leaves its slider as it was. For example,
            // brightness 0.25 shows as 25, and contrast 1.5 shows as 1.5*100-100 = 50.
            if (doubleProps.TryGetValue(PropertyType.ColorAdjustmentBrightness, out var brightness)) ColorAdjustmentBrightness = brightness * 100;
            if (doubleProps.TryGetValue(PropertyType.ColorAdjustmentContrast, out var contrast)) ColorAdjustmentContrast = contrast * 100 - 100;
            if (doubleProps.TryGetValue(PropertyType.ColorAdjustmentSaturation, out var saturation)) ColorAdjustmentSaturation = saturation * 100 - 100;
        }

        public void UpdateColorAdjustmentRevertableProperties(IEnumerable<PropertyType> properties)
        {
            // Each flag is true only when its property type appears in the list; the same list
            // also goes to the blending-range view model.
            ColorAdjustmentBrightnessRevertable = properties.Contains(PropertyType.ColorAdjustmentBrightness);
            ColorAdjustmentContrastRevertable = properties.Contains(PropertyType.ColorAdjustmentContrast);
            ColorAdjustmentSaturationRevertable = properties.Contains(PropertyType.ColorAdjustmentSaturation);

            BlendingRangeViewModel.UpdateRevertableProperties(properties);
        }

        /// <summary>
        /// Only the blending-range properties take part in indeterminate state here; the three
        /// sliders are not touched.
        /// </summary>
        public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties) => BlendingRangeViewModel.UpdateIndeterminateProperties(indeterminateProperties);

        public void UpdateBlendingRangeChannelParameters(int value) => BlendingRangeViewModel.UpdateChannelParameter(value);
        public void UpdateBlendingRangeBrightnessParameters(PropertyType propertyType, double value) => BlendingRangeViewModel.UpdateBrightnessParameter(propertyType, value);

        public void UpdateBlendingRangePreset() => BlendingRangeViewModel.UpdatePreset();

        /// <summary>
        /// The command is created on first access and cached, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand RevertColorAdjustmentCommand => _RevertColorAdjustmentCommand ?? (_RevertColorAdjustmentCommand = new RelayCommand(RevertColorAdjustment));
        private ICommand _RevertColorAdjustmentCommand;
        private void RevertColorAdjustment()
        {
            // Sends the three slider properties together with the effect's blending-range
            // parameters, so a single revert call covers all of them.
            var properties = new List<PropertyType>()
            {
                PropertyType.ColorAdjustmentBrightness, PropertyType.ColorAdjustmentContrast, PropertyType.ColorAdjustmentSaturation,
            }
                .Concat(EffectHelper.GetBlendingRangeParameters("ColorAdjustment"));

            // Uses the revert setter rather than the double setter. The local fields change only
            // when the editor reports the new values back through the Update methods.
            _propertiesPanel.RevertEffect(
                "ColorAdjustment",
                properties,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Reverts only brightness. The contrast and saturation commands below follow the same
        /// pattern, each with its own property type.
        /// </summary>
        public ICommand RevertColorAdjustmentBrightnessCommand => _RevertColorAdjustmentBrightnessCommand ?? (_RevertColorAdjustmentBrightnessCommand = new RelayCommand(() =>
            _propertiesPanel.RevertPropertyValue(PropertyType.ColorAdjustmentBrightness, _getPropertySetterProvider.GetRevertPropertySetter())));
        private ICommand _RevertColorAdjustmentBrightnessCommand;

        public ICommand RevertColorAdjustmentContrastCommand => _RevertColorAdjustmentContrastCommand ?? (_RevertColorAdjustmentContrastCommand = new RelayCommand(() =>
            _propertiesPanel.RevertPropertyValue(PropertyType.ColorAdjustmentContrast, _getPropertySetterProvider.GetRevertPropertySetter())));
        private ICommand _RevertColorAdjustmentContrastCommand;

        public ICommand RevertColorAdjustmentSaturationCommand => _RevertColorAdjustmentSaturationCommand ?? (_RevertColorAdjustmentSaturationCommand = new RelayCommand(() =>
            _propertiesPanel.RevertPropertyValue(PropertyType.ColorAdjustmentSaturation, _getPropertySetterProvider.GetRevertPropertySetter())));
        private ICommand _RevertColorAdjustmentSaturationCommand;

        /// <summary>
        /// Ease reverts set the default directly through ChangeEffectEaseIn or ChangeEffectEaseOut
        /// rather than through a revert call. The local ease field is updated only when
        /// UpdateColorAdjustmentEaseInOutProperties runs.
        /// </summary>
        public ICommand RevertColorAdjustmentEaseInCommand => _RevertColorAdjustmentEaseInCommand ?? (_RevertColorAdjustmentEaseInCommand = new RelayCommand(() =>
            _propertiesPanel.ChangeEffectEaseIn("ColorAdjustment", EffectPropertiesDefines.EaseInDefault)));
        private ICommand _RevertColorAdjustmentEaseInCommand;

        public ICommand RevertColorAdjustmentEaseOutCommand => _RevertColorAdjustmentEaseOutCommand ?? (_RevertColorAdjustmentEaseOutCommand = new RelayCommand(() =>
            _propertiesPanel.ChangeEffectEaseOut("ColorAdjustment", EffectPropertiesDefines.EaseOutDefault)));
        private ICommand _RevertColorAdjustmentEaseOutCommand;
    }
}
