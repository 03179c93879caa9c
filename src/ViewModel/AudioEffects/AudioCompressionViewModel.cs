/*
 * Holds the compression settings shown in the properties panel. These are an integer ratio,
 * threshold and gain, and each is pushed to the panel as a double effect property whenever it
 * changes. A variation preset bundles the three: choosing Low, Medium or High writes that preset's
 * fixed triple through the normal setters, inside one history-freezer control edit.
 * UpdateVariationPreset goes the other way and picks the preset whose triple matches the current
 * values. The shared _isModifying flag keeps these two paths from re-entering each other, and the
 * revert commands and UpdateRevertableProperties tie each value to the panel's revert state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    public class AudioCompressionViewModel : ViewModelBase, IAudioCompressionViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// UpdateBasedOnPreset writes these triples, and IsLow, IsMedium and IsHigh compare against
        /// the same constants. Editing one constant therefore changes both what a preset applies
        /// and which values are recognised as that preset.
        /// </summary>
        private const int RatioLow = 5;
        private const int RatioMedium = 10;
        private const int RatioHigh = 20;
        /// <summary>
        /// Thresholds go down as the preset gets stronger (Low -15, High -30), while ratio and gain
        /// go up.
        /// </summary>
        private const int ThresholdLow = -15;
        private const int ThresholdMedium = -20;
        private const int ThresholdHigh = -30;
        private const int GainLow = 3;
        private const int GainMedium = 9;
        private const int GainHigh = 19;

        /// <summary>
        /// Every setter and revert command sends its changes here, passing a setter object fetched
        /// from _getPropertySetterProvider on each call.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private int _ratio;
        private bool _isRatioRevertable;
        private int _threshold;
        private bool _isThresholdRevertable;
        private int _gain;
        private bool _isGainRevertable;
        private VariationPresets _variationPreset;
        private ICommand _revertAllCommand;
        private ICommand _revertRatioCommand;
        private ICommand _revertThresholdCommand;
        private ICommand _revertGainCommand;
        /// <summary>
        /// True while UpdateBasedOnPreset or UpdateVariationPreset is running. Each of them returns
        /// at once when it finds the flag set, so a preset being written is not re-matched halfway
        /// and a re-match does not re-apply a preset.
        /// </summary>
        private bool _isModifying;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public AudioCompressionViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
                                         IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
                                         IThemeColorPaletteFactory themeColorPaletteFactory, IColorPickerStateViewModel colorPickerStateViewModel, IHistoryFreezer historyFreezer, IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Every dependency is required, so a null one fails at construction rather than on
            // first use.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel =
                presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Built here rather than injected, and tied to the compression definition from
            // EffectDef, so the bypass state always refers to this effect.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();

            // Custom comes first, then the presets from strongest to weakest.
            VolumeVariations = new List<VolumeVariation>
            {
                new VolumeVariation(VariationPresets.Custom),
                new VolumeVariation(VariationPresets.High),
                new VolumeVariation(VariationPresets.Medium),
                new VolumeVariation(VariationPresets.Low),
            };
        }

        public InteropDependencies.Effects.EffectDef EffectDef
        {
            get { return EffectCollections.AudioCompressionDef; }
        }

        public int Ratio
        {
            get
            {
                return _ratio;
            }
            set
            {
                // SetProperty reports a change only when the value differs, so setting the same
                // ratio again sends nothing to the panel. The int is passed to the panel's
                // double-valued property.
                if (SetProperty(ref _ratio, value, nameof(Ratio)))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CompressionRatio, _ratio, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Color));
                }
            }
        }

        /// <summary>
        /// Set only through UpdateRevertableProperties, mirroring whether the panel lists the ratio
        /// as revertable.
        /// </summary>
        public bool IsRatioRevertable
        {
            get
            {
                return _isRatioRevertable;
            }
            set
            {
                SetProperty(ref _isRatioRevertable, value, nameof(IsRatioRevertable));
            }
        }

        public int Threshold
        {
            get
            {
                return _threshold;
            }
            set
            {
                if (SetProperty(ref _threshold, value, nameof(Threshold)))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CompressionThreshold, _threshold, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Color));
                }
            }
        }

        public bool IsThresholdRevertable
        {
            get
            {
                return _isThresholdRevertable;
            }
            set
            {
                SetProperty(ref _isThresholdRevertable, value, nameof(IsThresholdRevertable));
            }
        }

        public int Gain
        {
            get
            {
                return _gain;
            }
            set
            {
                if (SetProperty(ref _gain, value, nameof(Gain)))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CompressionGain, _gain, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Color));
                }
            }
        }

        public bool IsGainRevertable
        {
            get
            {
                return _isGainRevertable;
            }
            set
            {
                SetProperty(ref _isGainRevertable, value, nameof(IsGainRevertable));
            }
        }

        public VariationPresets VariationPreset
        {
            get
            {
                return _variationPreset;
            }
            set
            {
                if (SetProperty(ref _variationPreset, value, nameof(VariationPreset)))
                {
                    // The preset's triple is applied only when the preset actually changes.
                    // IsVariationPresetEditable is computed from VariationPreset, so its change
                    // has to be raised by hand here.
                    UpdateBasedOnPreset();
                    OnPropertyChanged(nameof(IsVariationPresetEditable));
                }
            }
        }

        public bool IsVariationPresetEditable
        {
            // Computed, with no backing field, so its change notification comes from the
            // VariationPreset setter.
            get { return VariationPreset == VariationPresets.Custom; }
        }

        public IEnumerable<VolumeVariation> VolumeVariations { get; }

        private void RevertAll()
        {
            // The three compression values are reverted in one panel call rather than one call per
            // property.
            var revertablePropertyTypes = new List<PropertyType>
            {
                PropertyType.CompressionRatio,
                PropertyType.CompressionThreshold,
                PropertyType.CompressionGain,
            };

            _propertiesPanel.RevertEffect("WinCompression", revertablePropertyTypes, 
                                          _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public ICommand RevertAllCommand
        {
            get
            {
                if (_revertAllCommand == null)
                {
                    // Created on first access and then reused. Its can-execute check always
                    // returns true, so the command never disables itself.
                    _revertAllCommand = new RelayCommand(RevertAll, () => { return true; });
                }
                return _revertAllCommand;
            }
        }

        public ICommand RevertRatioCommand
        {
            get
            {
                if (_revertRatioCommand == null)
                {
                    // Reverts only the ratio; the threshold and gain commands below follow the
                    // same pattern for their own property type.
                    _revertRatioCommand = new RelayCommand(
                        () => { _propertiesPanel.RevertPropertyValue(PropertyType.CompressionRatio, _getPropertySetterProvider.GetRevertPropertySetter()); }, 
                        () => { return true; });
                }
                return _revertRatioCommand;
            }
        }

        public ICommand RevertThresholdCommand
        {
            get
            {
                if (_revertThresholdCommand == null)
                {
                    _revertThresholdCommand = new RelayCommand(
                        () => { _propertiesPanel.RevertPropertyValue(PropertyType.CompressionThreshold, _getPropertySetterProvider.GetRevertPropertySetter()); }, 
                        () => { return true; });
                }
                return _revertThresholdCommand;
            }
        }

        public ICommand RevertGainCommand
        {
            get
            {
                if (_revertGainCommand == null)
                {
                    _revertGainCommand = new RelayCommand(
                        () => { _propertiesPanel.RevertPropertyValue(PropertyType.CompressionGain, _getPropertySetterProvider.GetRevertPropertySetter()); }, 
                        () => { return true; });
                }
                return _revertGainCommand;
            }
        }
    
        private void UpdateBasedOnPreset()
        {
            // Returns while UpdateVariationPreset is matching values, so setting VariationPreset
            // from there does not write the triple back.
            if (_isModifying)
                return;

            _isModifying = true;

            // The up to three setter calls below, each of which may call the panel, are bracketed
            // as one control edit of type Value.
            HistoryFreezer.StartControlEdit(FreezeType.Value);
            // Custom has no case: choosing it keeps the current values, though the control edit is
            // still started and ended.
            switch (_variationPreset)
            {
                case VariationPresets.Low:
                    Ratio = RatioLow;
                    Threshold = ThresholdLow;
                    Gain = GainLow;
                    break;
                case VariationPresets.Medium:
                    Ratio = RatioMedium;
                    Threshold = ThresholdMedium;
                    Gain = GainMedium;
                    break;
                case VariationPresets.High:
                    Ratio = RatioHigh;
                    Threshold = ThresholdHigh;
                    Gain = GainHigh;
                    break;
            }

            HistoryFreezer.EndControlEdit(FreezeType.Value, false);
            _isModifying = false;
        }

        /// <summary>
        /// Each check needs all three values to equal the preset's constants; any single difference
        /// makes it false.
        /// </summary>
        private bool IsLow()
        {
            return Ratio == RatioLow && Threshold == ThresholdLow && Gain == GainLow;
        }

        private bool IsMedium()
        {
            return Ratio == RatioMedium && Threshold == ThresholdMedium && Gain == GainMedium;
        }

        private bool IsHigh()
        {
            return Ratio == RatioHigh && Threshold == ThresholdHigh && Gain == GainHigh;
        }

        public void UpdateVariationPreset()
        {
            // Skips matching while a preset is being applied. For example, after Ratio is set to 5
            // but before Threshold is set, the values would match no preset and the preset would
            // switch to Custom.
            if (_isModifying)
                return;

            // Once Custom is chosen it stays Custom: values that later match a preset do not
            // switch it back.
            if (VariationPreset == VariationPresets.Custom)
                return;

            _isModifying = true;
            // Example: preset High with ratio 10, threshold -20 and gain 9 fails IsLow, matches
            // IsMedium and becomes Medium. With ratio 10, threshold -20 and gain 8 nothing
            // matches, so it becomes Custom.
            if (IsLow())
                VariationPreset = VariationPresets.Low;
            else if (IsMedium())
                VariationPreset = VariationPresets.Medium;
            else if (IsHigh())
                VariationPreset = VariationPresets.High;
            else
                VariationPreset = VariationPresets.Custom;
            _isModifying = false;
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Materialised once because Contains is called three times on it; a null argument
            // throws here.
            var revertableList = revertableProperties.ToList();
            IsGainRevertable = revertableList.Contains(PropertyType.CompressionGain);
            IsThresholdRevertable = revertableList.Contains(PropertyType.CompressionThreshold);
            IsRatioRevertable = revertableList.Contains(PropertyType.CompressionRatio);
        }

        public void Clear()
        {
            // Writes the Medium triple before selecting Medium, so when VariationPreset changes,
            // its UpdateBasedOnPreset call writes no new values. If the preset was already Medium,
            // the setter does nothing at all.
            Ratio = RatioMedium;
            Threshold = ThresholdMedium;
            Gain = GainMedium;
            VariationPreset = VariationPresets.Medium;
        }
    }
}
