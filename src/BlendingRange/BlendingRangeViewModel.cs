/*
 * Drives the blending range controls for one effect by mapping its five blending range properties
 * (channel, shadow start and end, highlight start and end) to bindable state, presets, channel
 * choices and four linked pointers. Values flow in from the properties panel through the Update
 * methods. Assignments to Preset and BlendingRangeChannel, made by those methods, by bindings and
 * by RunLivePreview, write changed values back through the panel using a setter from the provider.
 * IsLivePreviewActive is shared state that silences several change notifications while a preview
 * runs.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.AttachedBehaviors;
using WPFCommonFiles.BlendingRange;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Range = WPFCommonFiles.BlendingRange.Range;

namespace WPFPropertiesPanel.BlendingRange
{
    public class BlendingRangeViewModel : BindableBase, IBlendingRangeViewModel, IHistoryFreezerProvider, ILivePreviewable
    {        
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _propertySetterProvider;

        /// <summary>
        /// Key passed to EffectHelper; it is read again on every revert and on every revertable or
        /// indeterminate update, not only in SetupParameters.
        /// </summary>
        private readonly string _effectModelName;
        private readonly bool _hasIntensity;

        /// <summary>
        /// Always VisualProperty once SetupParameters runs; every write in this class asks the
        /// setter provider for a setter of this category, while reverts use the provider's revert
        /// setter instead.
        /// </summary>
        private PropertyCategory _propertyCategory;

        private PropertyType _channelPropertyType;
        private PropertyType _shadowStartPropertyType;
        private PropertyType _shadowEndPropertyType;
        private PropertyType _highlightStartPropertyType;
        private PropertyType _highlightEndPropertyType;
        private PropertyType _intensityPropertyType;

        /// <summary>
        /// The four brightness fields hold the raw values last received through
        /// UpdateBrightnessParameter, and UpdatePreset compares them with preset values by exact
        /// double equality.
        /// </summary>
        private double _shadowStart;
        private bool _isShadowStartRevertable;

        private double _shadowEnd;
        private bool _isShadowEndRevertable;

        private double _highlightStart;
        private bool _isHighlightStartRevertable;

        private double _highlightEnd;
        private bool _isHighlightEndRevertable;

        private Channel _channel;
        private BlendingRangeChannel _blendingRangeChannel;
        private bool _isBlendingRangeChannelRevertable;

        private IBlendingRangePreset _preset;
        private bool _isPresetRevertable;

        private bool _isAdvanceControlOpen;

        /// <summary>
        /// Backing fields for the revert commands, each created on first read of its property and
        /// then returned as the same instance.
        /// </summary>
        private ICommand _revertPresetCommand;
        private ICommand _revertBlendingRangeChannelCommand;
        private ICommand _revertShadowStartCommand;
        private ICommand _revertShadowEndCommand;
        private ICommand _revertHighlightStartCommand;
        private ICommand _revertHighlightEndCommand;

        /// <summary>
        /// Presets and Channels are built once in the constructor, so the same entry instances are
        /// handed to the Preset and BlendingRangeChannel setters, whose != checks then see an
        /// unchanged selection.
        /// </summary>
        public IEnumerable<IBlendingRangePreset> Presets { get; }
        public IEnumerable<BlendingRangeChannel> Channels { get; }
        /// <summary>
        /// Starts as an empty list so it is never null; InitializePointers replaces it with the
        /// four linked pointers during construction.
        /// </summary>
        public IEnumerable<IBlendingRangePointer> Pointers { get; private set; } = new List<IBlendingRangePointer>();

        public BlendingRangeViewModel(
            string effectModelName,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider propertySetterProvider,
            IProgramInfoGate programInfoGate,
            IHistoryFreezer historyFreezer,
            bool hasIntensity)
        {
            // Every dependency is required, and a null one throws before any parameters are looked
            // up.
            _effectModelName = effectModelName ?? throw new ArgumentNullException(nameof(effectModelName));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));

            ProgramInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));

            _hasIntensity = hasIntensity;

            // Order matters: SetupParameters must run before InitializePointers, because the
            // pointers are built from the property types it fills in.
            SetupParameters();

            Presets = PopulatePresets();
            Channels = PopulateChannels();

            InitializePointers();
        }

        private void SetupParameters()
        {
            _propertyCategory = PropertyCategory.VisualProperty;

            // The list must hold at least five entries, in the order channel, shadow start, shadow
            // end, highlight start, highlight end; fewer throws IndexOutOfRangeException. Extra
            // entries are ignored here but still count in the revertable and indeterminate checks.
            var parameters = EffectHelper.GetBlendingRangeParameters(_effectModelName).ToArray();
            _channelPropertyType = parameters[0];
            _shadowStartPropertyType = parameters[1];
            _shadowEndPropertyType = parameters[2];
            _highlightStartPropertyType = parameters[3];
            _highlightEndPropertyType = parameters[4];

            // Looked up separately and passed to all four pointers, whatever _hasIntensity is.
            _intensityPropertyType = EffectHelper.GetBlendingRangeIntensityPropertyType(_effectModelName);
        }

        private List<IBlendingRangePreset> PopulatePresets()
        {
            // Sixteen entries: one Normal preset with no channel, then Wide, Balanced and Narrow
            // groups of four channels each, with Separator items between groups. Separators are
            // not BlendingRangePreset, so the Preset setter and UpdatePreset skip them.
            return new List<IBlendingRangePreset>
            {
                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Nothing, Range.Normal),
                new WPFCommonFiles.BlendingRange.Separator(),

                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Nothing, Range.Wide),
                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Red, Range.Wide),
                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Green, Range.Wide),
                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Blue, Range.Wide),
                new WPFCommonFiles.BlendingRange.Separator(),

                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Nothing, Range.Balanced),
                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Red, Range.Balanced),
                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Green, Range.Balanced),
                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Blue, Range.Balanced),
                new WPFCommonFiles.BlendingRange.Separator(),

                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Nothing, Range.Narrow),
                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Red, Range.Narrow),
                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Green, Range.Narrow),
                new BlendingRangePreset(WPFCommonFiles.BlendingRange.Channel.Blue, Range.Narrow)
            };
        }

        private List<BlendingRangeChannel> PopulateChannels()
        {
            // One entry per channel option, created once, so UpdateChannelParameter hands the same
            // instance back to the setter when the channel has not changed.
            return new List<BlendingRangeChannel>
            {
                new BlendingRangeChannel(WPFCommonFiles.BlendingRange.Channel.Nothing),
                new BlendingRangeChannel(WPFCommonFiles.BlendingRange.Channel.Red),
                new BlendingRangeChannel(WPFCommonFiles.BlendingRange.Channel.Green),
                new BlendingRangeChannel(WPFCommonFiles.BlendingRange.Channel.Blue)
            };
        }

        private void InitializePointers()
        {
            // The four pointers differ only in their leading boolean flags and their brightness
            // property type; they share the intensity type, category, panel and setter provider.
            BlendingRangePointer shadowStart = new BlendingRangePointer(
                false, 
                _hasIntensity, 
                true, 
                true, 
                _shadowStartPropertyType, 
                _intensityPropertyType,
                _propertyCategory,
                _propertiesPanel,
                _propertySetterProvider);

            BlendingRangePointer shadowEnd = new BlendingRangePointer(
                true,
                _hasIntensity,
                false,
                true,
                _shadowEndPropertyType,
                _intensityPropertyType,
                _propertyCategory, 
                _propertiesPanel, 
                _propertySetterProvider);

            BlendingRangePointer highlightStart = new BlendingRangePointer(
                true,
                _hasIntensity,
                true,
                false,
                _highlightStartPropertyType,
                _intensityPropertyType,
                _propertyCategory,
                _propertiesPanel,
                _propertySetterProvider);

            BlendingRangePointer highlightEnd = new BlendingRangePointer(
                false,
                _hasIntensity,
                false,
                false,
                _highlightEndPropertyType,
                _intensityPropertyType,
                _propertyCategory,
                _propertiesPanel,
                _propertySetterProvider);

            // List order is shadow start, shadow end, highlight start, highlight end, the same
            // order as the parameter array.
            Pointers = new List<IBlendingRangePointer>
            { 
                shadowStart,
                shadowEnd,
                highlightStart, 
                highlightEnd
            };

            // NextPointer links form a closed ring: following it from any pointer visits all four
            // and comes back, with highlightEnd leading back to shadowStart.
            shadowStart.NextPointer = shadowEnd;
            shadowEnd.NextPointer = highlightStart;
            highlightStart.NextPointer = highlightEnd;
            highlightEnd.NextPointer = shadowStart;

            // BuddyPointer pairs each start with its end inside the same range: shadows with
            // shadows and highlights with highlights.
            shadowStart.BuddyPointer = shadowEnd;
            shadowEnd.BuddyPointer = shadowStart;

            highlightStart.BuddyPointer = highlightEnd;
            highlightEnd.BuddyPointer = highlightStart;
        }

        /// <summary>
        /// Writes a preset's five values to the panel one property at a time, each with a fresh
        /// setter from the provider; the channel enum is sent as its int value.
        /// </summary>
        private void ChangeParameters(BlendingRangePreset blendingRangePreset)
        {
            _propertiesPanel.ChangeEffectIntPropertyValue(_channelPropertyType, (int)blendingRangePreset.Channel, _propertySetterProvider.GetPropertySetter(_propertyCategory));
            _propertiesPanel.ChangeEffectDoublePropertyValue(_shadowStartPropertyType, blendingRangePreset.ShadowStart, _propertySetterProvider.GetPropertySetter(_propertyCategory));
            _propertiesPanel.ChangeEffectDoublePropertyValue(_shadowEndPropertyType, blendingRangePreset.ShadowEnd, _propertySetterProvider.GetPropertySetter(_propertyCategory));
            _propertiesPanel.ChangeEffectDoublePropertyValue(_highlightStartPropertyType, blendingRangePreset.HighlightStart, _propertySetterProvider.GetPropertySetter(_propertyCategory));
            _propertiesPanel.ChangeEffectDoublePropertyValue(_highlightEndPropertyType, blendingRangePreset.HighlightEnd, _propertySetterProvider.GetPropertySetter(_propertyCategory));
        }

        public double ShadowStart
        {
            get => _shadowStart;
            set => SetProperty(ref _shadowStart, value);
        }

        public bool IsShadowStartRevertable
        {
            get => _isShadowStartRevertable;
            set => SetProperty(ref _isShadowStartRevertable, value);
        }

        public double ShadowEnd
        {
            get => _shadowEnd;
            set => SetProperty(ref _shadowEnd, value);
        }

        public bool IsShadowEndRevertable {
            get => _isShadowEndRevertable;
            set => SetProperty(ref _isShadowEndRevertable, value);
        }

        public double HighlightStart
        {
            get => _highlightStart;
            set => SetProperty(ref _highlightStart, value);
        }

        public bool IsHighlightStartRevertable {
            get => _isHighlightStartRevertable;
            set => SetProperty(ref _isHighlightStartRevertable, value);
        }

        public double HighlightEnd
        {
            get => _highlightEnd;
            set => SetProperty(ref _highlightEnd, value);
        }

        public bool IsHighlightEndRevertable
        {
            get => _isHighlightEndRevertable;
            set => SetProperty(ref _isHighlightEndRevertable, value);
        }

        public Channel Channel
        {
            get => _channel;
            set => SetProperty(ref _channel, value);
        }

        public BlendingRangeChannel BlendingRangeChannel
        {
            get => _blendingRangeChannel;
            set
            {
                // The panel is written only when the selection changes, but PropertyChanged is
                // still raised for a repeated value unless a live preview is running.
                if (_blendingRangeChannel != value)
                {
                    _blendingRangeChannel = value;
                    // value must not be null at this point because its Channel is read;
                    // SetBlendingRangeChannelNull clears the selection without touching the panel.
                    _propertiesPanel.ChangeEffectIntPropertyValue(_channelPropertyType, (int)value.Channel, _propertySetterProvider.GetPropertySetter(_propertyCategory));
                }
                if (!IsLivePreviewActive)
                {
                    RaisePropertyChanged(nameof(BlendingRangeChannel));
                }
            }
        }

        public void SetBlendingRangeChannelNull()
        {
            // Used for the indeterminate state; the field is cleared directly, so nothing is
            // written to the panel.
            _blendingRangeChannel = null;
            if (!IsLivePreviewActive) {
                RaisePropertyChanged(nameof(BlendingRangeChannel));
            }
        }

        public void UpdateChannelParameter(int value)
        {
            // The enum is stored even when no channel entry matches it, and in that case
            // BlendingRangeChannel keeps its previous selection.
            Channel = (Channel)value;
            if (Channels.Any(c => c.Channel == Channel))
            {
                // Assigning through the setter writes the channel back to the panel only if a
                // different entry is selected; the same instance just refreshes the binding.
                BlendingRangeChannel = Channels.First(c => c.Channel == Channel);
            }
        }

        public bool IsBlendingRangeChannelRevertable
        {
            get => _isBlendingRangeChannelRevertable;
            set
            {
                // Unlike the SetProperty-based properties, this always stores the value and,
                // outside live preview, always notifies, even when the value is unchanged.
                _isBlendingRangeChannelRevertable = value;
                if (!IsLivePreviewActive) {
                    RaisePropertyChanged(nameof(IsBlendingRangeChannelRevertable));
                }
            }
        }

        // This method takes a brightness value between 0.0 and 1.0 for the property type
        // and shows it on the matching pointer in percent.  If a property type is an intensity rather 
        // then a brightness value, we should use UpdateIntensityParameter instead.
        public void UpdateBrightnessParameter(PropertyType propertyType, double value)
        {
            // The raw value is kept in the matching field for UpdatePreset; a property type that
            // matches none of the four leaves every field unchanged.
            if (propertyType == _shadowStartPropertyType) ShadowStart = value;
            if (propertyType == _shadowEndPropertyType) ShadowEnd = value;
            if (propertyType == _highlightStartPropertyType) HighlightStart = value;
            if (propertyType == _highlightEndPropertyType) HighlightEnd = value;

            IBlendingRangePointer blendingRangePointer = Pointers.FirstOrDefault(p => p.BrightnessPropertyType == propertyType);
            // Pointers work in percent, so a value of 0.25 from the panel becomes 25.
            if (blendingRangePointer != null) blendingRangePointer.Brightness = value * 100;
            // Raised unconditionally, even when no pointer matched, so bindings on the pointer
            // collection re-read it.
            RaisePropertyChanged(nameof(Pointers));
        }

        // This method is for updating intensity parameters that are NOT brightness parameters
        public void UpdateIntensityParameter(double value) 
        {
            // Only pointers that report CanChangeIntensity take the value; the others keep their
            // current intensity.
            IEnumerable<IBlendingRangePointer> pointersToUpdate =
                Pointers.Where(p => p.CanChangeIntensity).ToList();

            foreach (var blendingRangePointer in pointersToUpdate)
            {
                blendingRangePointer.Intensity = value;
            }
        }

        public void UpdatePreset()
        {
            // Searches for a preset whose channel and four brightness values all exactly equal the
            // current state. For example, if UpdateChannelParameter and four
            // UpdateBrightnessParameter calls reproduce one preset's values, that preset is
            // selected, but a tiny rounding difference in any value clears the preset instead.
            if (Presets.OfType<BlendingRangePreset>().Any(brp => 
                brp.Channel.Equals(_channel) && 
                brp.ShadowStart.Equals(_shadowStart) && 
                brp.ShadowEnd.Equals(_shadowEnd) && 
                brp.HighlightStart.Equals(_highlightStart) && 
                brp.HighlightEnd.Equals(_highlightEnd)
            ))
            {
                // Assigning through the setter calls ChangeParameters only if a different preset
                // was selected before, and that writes the same five values back to the panel.
                Preset = Presets.OfType<BlendingRangePreset>().First
                (brp => brp.Channel.Equals(_channel) && 
                brp.ShadowStart.Equals(_shadowStart) && 
                brp.ShadowEnd.Equals(_shadowEnd) && 
                brp.HighlightStart.Equals(_highlightStart) && 
                brp.HighlightEnd.Equals(_highlightEnd));
            }
            else
            {
                // No exact match, so the selection is cleared without writing anything to the
                // panel.
                SetPresetNull();
            }
        }

        public IBlendingRangePreset Preset
        {
            get => _preset;
            set
            {
                // Anything that is not a BlendingRangePreset, including null and separators, is
                // ignored with no change and no notification; SetPresetNull is the way to clear
                // the selection.
                if (value is BlendingRangePreset val)
                {
                    // Parameters are pushed to the panel only on a real change; re-selecting the
                    // current preset only raises the notification again.
                    if (_preset != value)
                    {
                        _preset = value;
                        ChangeParameters(val);
                    }

                    if (!IsLivePreviewActive)
                    {
                        RaisePropertyChanged(nameof(Preset));
                    }
                }
            }
        }

        public bool IsPresetRevertable
        {
            get => _isPresetRevertable;
            set
            {
                _isPresetRevertable = value;
                if (!IsLivePreviewActive) {
                    RaisePropertyChanged(nameof(IsPresetRevertable));
                }
            }
        }

        public void SetPresetNull()
        {
            _preset = null;
            if (!IsLivePreviewActive) {
                RaisePropertyChanged(nameof(Preset));
            }
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // The preset counts as revertable when any blending range parameter is revertable,
            // since choosing a preset writes all five of them.
            IsPresetRevertable = revertableProperties.Intersect(EffectHelper.GetBlendingRangeParameters(_effectModelName)).Any();
            IsBlendingRangeChannelRevertable = revertableProperties.Contains(_channelPropertyType);
            IsShadowStartRevertable = revertableProperties.Contains(_shadowStartPropertyType);
            IsShadowEndRevertable = revertableProperties.Contains(_shadowEndPropertyType);
            IsHighlightStartRevertable = revertableProperties.Contains(_highlightStartPropertyType);
            IsHighlightEndRevertable = revertableProperties.Contains(_highlightEndPropertyType);
        }

        public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties)
        {
            // If any blending range parameter is indeterminate, the preset is cleared; the
            // brightness fields keep their last values.
            if (indeterminateProperties.Intersect(EffectHelper.GetBlendingRangeParameters(_effectModelName)).Any())
            {
                SetPresetNull();
            }

            // The channel selection is cleared only when the channel property itself is
            // indeterminate.
            if (indeterminateProperties.Contains(_channelPropertyType))
            {
                SetBlendingRangeChannelNull();
            }
        }

        public bool IsAdvanceControlOpen
        {
            get => _isAdvanceControlOpen;
            set => SetProperty(ref _isAdvanceControlOpen, value);
        }

        private void RevertParameters()
        {
            // Reverts every blending range parameter in one call, using the provider's revert
            // setter.
            _propertiesPanel.RevertPropertyValues(EffectHelper.GetBlendingRangeParameters(_effectModelName), _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(PropertyType propertyType)
        {
            _propertiesPanel.RevertPropertyValue(propertyType, _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertPropertyPair(PropertyType propertyType1, PropertyType propertyType2)
        {
            _propertiesPanel.RevertPropertyValues(new[] { propertyType1, propertyType2 }, _propertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Each command is created on first access and cached in its field.
        /// </summary>
        public ICommand RevertPresetCommand => _revertPresetCommand ?? (_revertPresetCommand = new DelegateCommand(RevertParameters));
        public ICommand RevertBlendingRangeChannelCommand => _revertBlendingRangeChannelCommand ?? (_revertBlendingRangeChannelCommand = new DelegateCommand(() => RevertProperty(_channelPropertyType)));
        public ICommand RevertShadowStartCommand => _revertShadowStartCommand ?? (_revertShadowStartCommand = new DelegateCommand(() => RevertProperty(_shadowStartPropertyType)));
        /// <summary>
        /// Reverting shadow end also reverts shadow start, and reverting highlight start also
        /// reverts highlight end, while the shadow start and highlight end commands revert only
        /// their own property.
        /// </summary>
        public ICommand RevertShadowEndCommand => _revertShadowEndCommand ?? (_revertShadowEndCommand = new DelegateCommand(() => RevertPropertyPair(_shadowStartPropertyType, _shadowEndPropertyType)));
        public ICommand RevertHighlightStartCommand => _revertHighlightStartCommand ?? (_revertHighlightStartCommand = new DelegateCommand(() => RevertPropertyPair(_highlightStartPropertyType, _highlightEndPropertyType)));
        public ICommand RevertHighlightEndCommand => _revertHighlightEndCommand ?? (_revertHighlightEndCommand = new DelegateCommand(() => RevertProperty(_highlightEndPropertyType)));

        public IHistoryFreezer HistoryFreezer { get; }
        public IProgramInfoGate ProgramInfoGate { get; }

        /// <summary>
        /// While true, the custom setters still write to the panel but skip PropertyChanged for
        /// Preset, BlendingRangeChannel and the preset and channel revertable flags; the
        /// SetProperty-based properties notify regardless.
        /// </summary>
        public bool IsLivePreviewActive { get; set; }

        public void RunLivePreview(object livePreviewItem)
        {
            // Only presets and channel entries are applied, each through its setter, which writes
            // to the panel when it differs from the current selection; any other item is ignored.
            if (livePreviewItem is BlendingRangePreset blendingRange)
            {
                Preset = blendingRange;
            }
            if (livePreviewItem is BlendingRangeChannel blendingRangeChannel)
            {
                BlendingRangeChannel = blendingRangeChannel;
            }
        }

        public void SyncLiveProperties()
        {
            // Hands the refresh entirely to the panel; this class raises no notifications of its
            // own here.
            _propertiesPanel.ForceUIUpdate();
        }
    }
}
