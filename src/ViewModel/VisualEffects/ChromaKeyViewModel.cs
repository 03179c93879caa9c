/*
 * Backs the chroma key effect panel. It holds the key color, tolerance, softness, hue, defringe
 * and invert values the UI binds to, and sends user edits to the properties panel as effect double
 * properties through the effect property setter. Sliders work in percent: the setters divide by
 * 100 before sending, and UpdateChromaKeyDoubleProperties multiplies incoming fractions by 100.
 * UpdateChromaKeyRevertableProperties drives the per-control revert flags, and the revert commands
 * hand property types back to the panel with the revert setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using SharedManagedTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using Theming.Colors;
using WPFPropertiesPanel.Presets;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.Helpers;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public class ChromaKeyViewModel : ViewModelBase, IChromaKeyViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IHistoryFreezer HistoryFreezer { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IEffectModifier EffectModifier { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        /// <summary>
        /// Starts true and is changed only through ShowChromaKeyColorSwatch.
        /// </summary>
        private bool _showChromaKeyColorSwatch = true;

        public ChromaKeyViewModel(ITimelineSelectionState timelineSelectionState,
                                  IPropertiesPanel propertiesPanel,
                                  IGetPropertySetterProvider getPropertySetter,
                                  IHistoryFreezer historyFreezer,
                                  IColorPickerStateViewModel colorPickerStateViewModel,
                                  IEffectModifier effectModifier,
                                  IThemeColorPaletteFactory themeColorPaletteFactory,
                                  IPresetableEffectViewModel presetableEffectViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // EffectDef is an expression-bodied property that reads no instance field, so it can
            // be used here before the rest of construction finishes.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        public EffectDef EffectDef => EffectCollections.ChromaKeyDef;

        #region Chroma_Key_Color

        private Color _chromaKeyColor;
        /// <summary>
        /// Unlike the slider properties, setting the color only stores it and raises change
        /// notification. The color reaches the effect only when CommitChromaKeyColorCommand runs
        /// CommitChromaKeyColor.
        /// </summary>
        public Color ChromaKeyColor
        {
            get { return _chromaKeyColor; }
            set { SetProperty(ref _chromaKeyColor, value); }
        }

        public bool ShowChromaKeyColorSwatch
        {
            get { return _showChromaKeyColorSwatch; }
            set { SetProperty(ref _showChromaKeyColorSwatch, value); }
        }

        private void CommitChromaKeyColor()
        {
            // Each 0–255 byte channel becomes a 0–1 fraction, for example R = 128 gives 128 / 255
            // ≈ 0.502 and A = 255 gives 1.0. All four channels go to the panel in a single call.
            Dictionary<PropertyType, double> propertyTypesAndValues = new Dictionary<PropertyType, double>
            {
                { PropertyType.ChromaKeyUniformColorRed, ChromaKeyColor.R / 255.0 },
                { PropertyType.ChromaKeyUniformColorGreen, ChromaKeyColor.G / 255.0 },
                { PropertyType.ChromaKeyUniformColorBlue, ChromaKeyColor.B / 255.0 },
                { PropertyType.ChromaKeyUniformColorAlpha, ChromaKeyColor.A / 255.0 }
            };

            _propertiesPanel.ChangeEffectDoublePropertyValues(propertyTypesAndValues, 
                _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
        }

        private ICommand _commitChromaKeyColorCommand;
        /// <summary>
        /// Created on first access and cached, so bindings always get the same instance. It can
        /// always execute.
        /// </summary>
        public ICommand CommitChromaKeyColorCommand => _commitChromaKeyColorCommand ?? (_commitChromaKeyColorCommand = new RelayCommand(CommitChromaKeyColor, () => true));

        private bool _chromaKeyColorRevertable;
        public bool ChromaKeyColorRevertable
        {
            get { return _chromaKeyColorRevertable; }
            set { SetProperty(ref _chromaKeyColorRevertable, value); }
        }
        #endregion

        private double _chromaKeyTolerance;
        public double ChromaKeyTolerance
        {
            get { return _chromaKeyTolerance; }
            set
            {
                // The value is sent only when SetProperty reports a change, so assigning the same
                // value again sends nothing. Example: a slider at 35 sends 0.35.
                if (SetProperty(ref _chromaKeyTolerance, value))
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyAlphaTolerance, value / 100, 
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
            }
        }

        private bool _chromaKeyToleranceRevertable;
        public bool ChromaKeyToleranceRevertable
        {
            get { return _chromaKeyToleranceRevertable; }
            set { SetProperty(ref _chromaKeyToleranceRevertable, value); }
        }

        private double _chromaKeySoftness;
        public double ChromaKeySoftness
        {
            get { return _chromaKeySoftness; }
            set
            {
                // Same percent-to-fraction rule as tolerance: 50 is sent as 0.5.
                if (SetProperty(ref _chromaKeySoftness, value))
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyAlphaSoftness, value / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
            }
        }

        private bool _chromaKeySoftnessRevertable;
        public bool ChromaKeySoftnessRevertable
        {
            get { return _chromaKeySoftnessRevertable; }
            set { SetProperty(ref _chromaKeySoftnessRevertable, value); }
        }

        private double _chromaKeyHue;
        public double ChromaKeyHue
        {
            get { return _chromaKeyHue; }
            set
            {
                // The hue slider value is divided by 100 the same way, so 25 is sent as 0.25.
                if (SetProperty(ref _chromaKeyHue, value))
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyHueRotation, value / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
            }
        }

        private bool _chromaKeyHueRevertable;
        public bool ChromaKeyHueRevertable
        {
            get { return _chromaKeyHueRevertable; }
            set { SetProperty(ref _chromaKeyHueRevertable, value); }
        }

        private double _chromaKeyDefringe;
        public double ChromaKeyDefringe
        {
            get { return _chromaKeyDefringe; }
            set
            {
                // Defringe follows the same rule: 10 is sent as 0.1.
                if (SetProperty(ref _chromaKeyDefringe, value))
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyDefringe, value / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
            }
        }

        private bool _chromaKeyDefringeRevertable;
        public bool ChromaKeyDefringeRevertable
        {
            get { return _chromaKeyDefringeRevertable; }
            set { SetProperty(ref _chromaKeyDefringeRevertable, value); }
        }

        private bool? _chromaKeyInvert;
        public bool? ChromaKeyInvert
        {
            get { return _chromaKeyInvert; }
            set
            {
                // Null is stored and notified but never sent, so the effect keeps its previous
                // invert value. True is sent as 1 and false as 0.
                if (SetProperty(ref _chromaKeyInvert, value) && _chromaKeyInvert != null)
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ChromaKeyInvert, value == true ? 1 : 0, 
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
            }
        }

        private bool _chromaKeyInvertRevertable;
        public bool ChromaKeyInvertRevertable
        {
            get { return _chromaKeyInvertRevertable; }
            set { SetProperty(ref _chromaKeyInvertRevertable, value); }
        }

        /// <summary>
        /// Shows the editor's values; fractions become the sliders' percentages and 1 turns invert on.
        /// </summary>
        public void UpdateChromaKeyDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // Only the red key is checked. The alpha, green and blue keys are then read with the
            // indexer, so all four must arrive together or a KeyNotFoundException is thrown.
            if (doubleProps.ContainsKey(PropertyType.ChromaKeyUniformColorRed))
                ChromaKeyColor = DoublesToColorConverter.FromARGB(doubleProps[PropertyType.ChromaKeyUniformColorAlpha], doubleProps[PropertyType.ChromaKeyUniformColorRed],
                                                                  doubleProps[PropertyType.ChromaKeyUniformColorGreen], doubleProps[PropertyType.ChromaKeyUniformColorBlue]);
            // These assignments go through the public setters, so any value that differs from the
            // current one is also sent back to the panel. For example, 0.35 becomes 35 and the
            // setter then sends 0.35 again.
            if (doubleProps.TryGetValue(PropertyType.ChromaKeyAlphaTolerance, out var tolerance)) ChromaKeyTolerance = tolerance * 100;
            if (doubleProps.TryGetValue(PropertyType.ChromaKeyAlphaSoftness, out var softness)) ChromaKeySoftness = softness * 100;
            if (doubleProps.TryGetValue(PropertyType.ChromaKeyHueRotation, out var hue)) ChromaKeyHue = hue * 100;
            if (doubleProps.TryGetValue(PropertyType.ChromaKeyDefringe, out var defringe)) ChromaKeyDefringe = defringe * 100;
            // Only exactly 1 turns invert on. Any other value, such as 0 or 0.5, gives false, so
            // this path never sets null.
            if (doubleProps.TryGetValue(PropertyType.ChromaKeyInvert, out var invert)) ChromaKeyInvert = invert == 1;
        }

        public void UpdateChromaKeyRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // The single color revert flag is raised if any of the four color channels is
            // revertable.
            ChromaKeyColorRevertable = revertableProperties.Intersect(ChromaKeyColorComponents()).Any();
            // Each remaining flag maps to exactly one property type and is computed independently
            // of the others.
            ChromaKeyToleranceRevertable = revertableProperties.Contains(PropertyType.ChromaKeyAlphaTolerance);
            ChromaKeySoftnessRevertable = revertableProperties.Contains(PropertyType.ChromaKeyAlphaSoftness);
            ChromaKeyHueRevertable = revertableProperties.Contains(PropertyType.ChromaKeyHueRotation);
            ChromaKeyDefringeRevertable = revertableProperties.Contains(PropertyType.ChromaKeyDefringe);
            ChromaKeyInvertRevertable = revertableProperties.Contains(PropertyType.ChromaKeyInvert);
        }

        private void RevertChromaKey()
        {
            // Revert-all covers nine property types: the five scalar properties followed by the
            // four color channels.
            var propertyTypeList = new List<PropertyType>
            {
                PropertyType.ChromaKeyAlphaTolerance,
                PropertyType.ChromaKeyAlphaSoftness,
                PropertyType.ChromaKeyHueRotation,
                PropertyType.ChromaKeyDefringe,
                PropertyType.ChromaKeyInvert
            }.Concat(ChromaKeyColorComponents());
            // The effect is named by the string "ChromaKey", and the revert setter is used instead
            // of the effect setter used for edits.
            _propertiesPanel.RevertEffect("ChromaKey", propertyTypeList, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertChromaKeyCommand;
        public ICommand RevertChromaKeyCommand => _revertChromaKeyCommand ?? (_revertChromaKeyCommand = new RelayCommand(() => RevertChromaKey(), () => true));

        private ICommand _revertChromaKeyColorCommand;
        /// <summary>
        /// Reverts the four color channels together, matching the single color revert flag.
        /// </summary>
        public ICommand RevertChromaKeyColorCommand => _revertChromaKeyColorCommand ?? (_revertChromaKeyColorCommand = 
            new RelayCommand(() => _propertiesPanel.RevertPropertyValues(ChromaKeyColorComponents(),
            _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        private ICommand _revertChromaKeyToleranceCommand;
        /// <summary>
        /// This and the following revert commands each revert one property with the revert setter.
        /// Each is cached on first access and can always execute.
        /// </summary>
        public ICommand RevertChromaKeyToleranceCommand => _revertChromaKeyToleranceCommand ?? (_revertChromaKeyToleranceCommand = 
            new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.ChromaKeyAlphaTolerance, 
                _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        private ICommand _revertChromaKeySoftnessCommand;
        public ICommand RevertChromaKeySoftnessCommand => _revertChromaKeySoftnessCommand ?? (_revertChromaKeySoftnessCommand = 
            new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.ChromaKeyAlphaSoftness,
                _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        private ICommand _revertChromaKeyHueCommand;
        public ICommand RevertChromaKeyHueCommand => _revertChromaKeyHueCommand ?? (_revertChromaKeyHueCommand = 
            new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.ChromaKeyHueRotation,
                _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        private ICommand _revertChromaKeyDefringeCommand;
        public ICommand RevertChromaKeyDefringeCommand => _revertChromaKeyDefringeCommand ?? (_revertChromaKeyDefringeCommand = 
            new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.ChromaKeyDefringe,
                _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        private ICommand _revertChromaKeyInvertCommand;
        public ICommand RevertChromaKeyInvertCommand => _revertChromaKeyInvertCommand ?? (_revertChromaKeyInvertCommand = 
            new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.ChromaKeyInvert,
                _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

        /// <summary>
        /// Returns a new list on each call, in the order red, green, blue, alpha. It is shared by
        /// the revertable check, revert-all and the color revert command.
        /// </summary>
        public IEnumerable<PropertyType> ChromaKeyColorComponents()
        {
            return new List<PropertyType> {
                PropertyType.ChromaKeyUniformColorRed, 
                PropertyType.ChromaKeyUniformColorGreen, 
                PropertyType.ChromaKeyUniformColorBlue, 
                PropertyType.ChromaKeyUniformColorAlpha
            };
        }
    }
}
