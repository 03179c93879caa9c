/*
 * Presents the blend-mode effect's settings (mode, intensity, invert, ease in and ease out, and a
 * blending range) and writes user edits back through IPropertiesPanel. The mode, invert and ease
 * setters send real changes to the panel, using a setter from IGetPropertySetterProvider for the
 * blend-mode category. The Update* methods carry values, indeterminate flags and revertable flags
 * the other way. Intensity and the blending-range calls are forwarded to a BlendingRangeViewModel
 * built in the constructor, which shares the same panel, provider and history freezer. While
 * IsLivePreviewActive is true, changes to the mode are still sent to the panel but raise no
 * PropertyChanged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using InteropDependencies.ApplicationInfo;
using Prism.Commands;
using Prism.Mvvm;
using WPFCommonFiles.BlendMode;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.BlendingRange;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.AttachedBehaviors;

namespace WPFPropertiesPanel.BlendMode
{
    using BlendMode = WPFCommonFiles.BlendMode.BlendMode;

    public class BlendModeViewModel : BindableBase, IBlendModeViewModel, IHistoryFreezerProvider, ILivePreviewable
    {
        /// <summary>
        /// Receives every value change and revert request made here. It is also handed to the
        /// BypassableEffectViewModel and BlendingRangeViewModel created in the constructor.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the blend-mode category setter passed with each change, and the revert setter
        /// used by RevertAll and RevertProperty.
        /// </summary>
        private readonly IGetPropertySetterProvider _propertySetterProvider;

        #region Data member

        /// <summary>
        /// Held on a percentage scale. UpdateDoubleProperties multiplies the editor's value by 100,
        /// so 0.75 arrives here as 75.
        /// </summary>
        private double _intensity;
        private bool _isIntensityRevertable;
        /// <summary>
        /// Always either null or an item from BlendModes, because UpdateBlendMode looks the
        /// instance up in that list.
        /// </summary>
        private IBlendMode _blendMode;
        private bool _isBlendModeRevertable;
        /// <summary>
        /// Null marks an invert value that differs across the selection; it is set only through
        /// UpdateIndeterminateProperties.
        /// </summary>
        private bool? _invert;
        private bool _isInvertRevertable;
        /// <summary>
        /// Compared with EffectPropertiesDefines.EaseInDefault to decide IsEaseInRevertable.
        /// </summary>
        private double _easeIn;
        /// <summary>
        /// Compared with EffectPropertiesDefines.EaseOutDefault to decide IsEaseOutRevertable.
        /// </summary>
        private double _easeOut;
        #endregion

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IBlendingRangeViewModel BlendingRangeViewModel { get; }

        /// <summary>
        /// Throws ArgumentNullException for any null argument. programInfoGate is only checked and
        /// passed on to BlendingRangeViewModel; it is not kept as a field.
        /// </summary>
        public BlendModeViewModel(
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IPresetableEffectViewModel presetableEffectViewModel,
            IHistoryFreezer historyFreezer,
            IProgramInfoGate programInfoGate,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider propertySetterProvider)
        {
            EffectModifier = effectModifier ?? throw new System.ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new System.ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new System.ArgumentNullException(nameof(presetableEffectViewModel));
            HistoryFreezer = historyFreezer ?? throw new System.ArgumentNullException(nameof(historyFreezer));
            if (programInfoGate == null)
            {
                throw new System.ArgumentNullException(nameof(programInfoGate));
            }
            _propertiesPanel = propertiesPanel ?? throw new System.ArgumentNullException(nameof(propertiesPanel));
            _propertySetterProvider = propertySetterProvider ?? throw new System.ArgumentNullException(nameof(propertySetterProvider));

            // EffectDef is expression-bodied, so it can be read here before the rest of the
            // constructor has run.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
            // The effect name "BlendModeEffect" matches the name passed to the ease, revert-all
            // and blending-range parameter calls in this class. hasIntensity is true, so that view
            // model's intensity-compatible pointers can be edited.
            BlendingRangeViewModel = new BlendingRangeViewModel("BlendModeEffect", _propertiesPanel, _propertySetterProvider, programInfoGate, HistoryFreezer, hasIntensity: true);

            // List order sets the menu layout, and Separator entries sit between the groups. The
            // BlendMode setter, UpdateBlendMode and RunLivePreview act only on items that are
            // BlendMode instances, and each Modes value is listed once.
            BlendModes = new ObservableCollection<IBlendMode>
            {
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Add),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.ColorDodge),
                new Separator(),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Darken),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Lighten),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.MaxTransparency),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.MinTransparency),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Multiply),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Over),
                new Separator(),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Hue),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Saturation),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Color),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Brightness),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Preserve),
                new Separator(),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Difference),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Exclussion),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.HardLight),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Overlay),
                new Separator(),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.In),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Out),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Atop),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.Xor),
                new Separator(),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.HSLAlpha),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.HSLCreate),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.HSLAdd),
                new BlendMode(WPFCommonFiles.BlendMode.Modes.HSLKill)
            };
        }

        #region Implementation of IEffectViewModel

        public EffectDef EffectDef => EffectCollections.BlendModeDef;

        #endregion

        #region Implementation of IBlendModeViewModel

        public double Intensity
        {
            get => _intensity;
            set
            {
                // SetProperty returns false for an equal value, so assigning the current number
                // neither notifies nor reaches the blending range.
                if (SetProperty(ref _intensity, value))
                    BlendingRangeViewModel.UpdateIntensityParameter(value);
            }
        }

        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        public IBlendMode BlendMode
        {
            get => _blendMode;
            set
            {
                // Anything that is not a BlendMode, including null, is ignored here, so clearing
                // the selection goes through SetBlendModeNull instead.
                if (value is BlendMode blendMode)
                {
                    // Choosing the instance that is already selected sends nothing to the panel.
                    // The mode goes out as its integer enum value, the same integer
                    // UpdateIntProperties casts back.
                    if (!ReferenceEquals(_blendMode, value))
                    {
                        _blendMode = value;
                        _propertiesPanel.ChangeEffectIntPropertyValue(PropertyType.BlendMode, (int) blendMode.Mode, _propertySetterProvider.GetPropertySetter(PropertyCategory.BlendModeCategory));
                    }
                    // Unlike SetProperty, this can notify even when the selection did not change.
                    // The notification is held back only while live preview is active.
                    if (!IsLivePreviewActive)
                        RaisePropertyChanged();
                }
            }
        }

        public bool IsBlendModeRevertable
        {
            get => _isBlendModeRevertable;
            set
            {
                // Assigned without an equality check, so every write notifies unless live preview
                // is active.
                _isBlendModeRevertable = value;
                if (!IsLivePreviewActive)
                    RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Maps an editor mode to the shared instance in BlendModes, so the selection is
        /// reference-equal to a list item. An integer that matches no listed mode clears the
        /// selection rather than throwing.
        /// </summary>
        public void UpdateBlendMode(WPFCommonFiles.BlendMode.Modes mode)
        {
            if (BlendModes.OfType<BlendMode>().Any(bm => bm.Mode.Equals(mode)))
                BlendMode = BlendModes.OfType<BlendMode>().First(bm => bm.Mode.Equals(mode));
            else
                SetBlendModeNull();
        }

        /// <summary>
        /// Writes the field directly and skips the setter, so nothing is sent to the panel. It is
        /// used for mixed or unknown modes.
        /// </summary>
        private void SetBlendModeNull()
        {
            _blendMode = null;
            if (!IsLivePreviewActive)
                RaisePropertyChanged(nameof(BlendMode));
        }

        public bool? Invert
        {
            get => _invert;
            set
            {
                if (SetProperty(ref _invert, value))
                {
                    // Only true is sent as 1, so clearing to null would send 0 just as false does.
                    _propertiesPanel.ChangeEffectIntPropertyValue(PropertyType.Invert, value == true ? 1 : 0, _propertySetterProvider.GetPropertySetter(PropertyCategory.BlendModeCategory));
                }
            }
        }

        public bool IsInvertRevertable
        {
            get => _isInvertRevertable;
            set => SetProperty(ref _isInvertRevertable, value);
        }

        public double EaseIn
        {
            get => _easeIn;
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // Pushed by effect name. IsEaseInRevertable is computed from EaseIn, so it
                    // needs its own notification.
                    _propertiesPanel.ChangeEffectEaseIn("BlendModeEffect", _easeIn);
                    RaisePropertyChanged(nameof(IsEaseInRevertable));
                }
            }
        }

        /// <summary>
        /// Revertable once EaseIn is at least 1e-8 away from the default.
        /// </summary>
        public bool IsEaseInRevertable => !IsAlmostTheSame(EaseIn, EffectPropertiesDefines.EaseInDefault);


        public double EaseOut
        {
            get => _easeOut;
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    // Same pattern as EaseIn: push the value, then notify the computed
                    // IsEaseOutRevertable.
                    _propertiesPanel.ChangeEffectEaseOut("BlendModeEffect", _easeOut);
                    RaisePropertyChanged(nameof(IsEaseOutRevertable));
                }
            }
        }

        public bool IsEaseOutRevertable => !IsAlmostTheSame(EaseOut, EffectPropertiesDefines.EaseOutDefault);

        /// <summary>
        /// Calculate whether it is equal.
        /// <see cref="https://stackoverflow.com/questions/3874627/floating-point-comparison-functions-for-c-sharp"/>
        /// </summary>
        private bool IsAlmostTheSame(double value, double defaultValue)
        {
            // An absolute tolerance. For example, 0.50000000001 against 0.5 differs by 1e-11,
            // which counts as equal.
            return (System.Math.Abs(value - defaultValue) < 1e-8);
        }
        #endregion



        /// <summary>
        /// This method and the next two forward to BlendingRangeViewModel unchanged.
        /// </summary>
        public void UpdateBlendingRangeChannelParameters(int value)
        {
            BlendingRangeViewModel.UpdateChannelParameter(value);
        }

        public void UpdateBlendingRangeBrightnessParameters(PropertyType propertyType, double value)
        {
            BlendingRangeViewModel.UpdateBrightnessParameter(propertyType, value);
        }

        public void UpdateBlendingRangePreset()
        {
            BlendingRangeViewModel.UpdatePreset();
        }


        #region Implementation of IIndeterminateProperties

        /// <summary>
        /// Flags mixed values across the selection. The mode is cleared, and invert becomes null
        /// through SetProperty on the field, which sends nothing to the panel. Properties not
        /// listed keep their values. The sequence is enumerated by each Contains and by the
        /// blending range, so a lazy source is read several times.
        /// </summary>
        public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties)
        {
            if (indeterminateProperties.Contains(PropertyType.BlendMode))
                SetBlendModeNull();

            BlendingRangeViewModel.UpdateIndeterminateProperties(indeterminateProperties);

            if (indeterminateProperties.Contains(PropertyType.Invert))
                SetProperty(ref _invert, null, nameof(Invert));
        }
        #endregion

        #region Implementation of IRevertableProperties

        /// <summary>
        /// Shows the editor's intensity fraction as a percentage.
        /// </summary>
        public void UpdateDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // Assigning through Intensity also forwards the new value to the blending range.
            if (doubleProps.TryGetValue(PropertyType.Intensity, out var intensity)) Intensity = intensity * 100;
        }

        /// <summary>
        /// Shows the editor's mode and invert (1 is on).
        /// </summary>
        public void UpdateIntProperties(IReadOnlyDictionary<PropertyType, int> intProps)
        {
            // The cast accepts any integer; values with no listed mode clear the selection through
            // UpdateBlendMode.
            if (intProps.TryGetValue(PropertyType.BlendMode, out var mode)) UpdateBlendMode((WPFCommonFiles.BlendMode.Modes)mode);
            // Any value other than 1 becomes false, so this never yields null. Going through the
            // setter, a changed value is also written back to the panel.
            if (intProps.TryGetValue(PropertyType.Invert, out var invert)) Invert = invert == 1;
        }

        /// <summary>
        /// A property type absent from the sequence becomes not revertable. Ease revertability is
        /// computed from the values instead of being set here.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.Intensity);
            IsInvertRevertable = revertableProperties.Contains(PropertyType.Invert);
            IsBlendModeRevertable = revertableProperties.Contains(PropertyType.BlendMode);

            BlendingRangeViewModel.UpdateRevertableProperties(revertableProperties);
        }
        #endregion

        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            // The setters are used, so a value that differs from the current one is sent back to
            // the panel through ChangeEffectEaseIn or ChangeEffectEaseOut.
            EaseIn = args.BlendModeEaseIn;
            EaseOut = args.BlendModeEaseOut;
        }

        /// <summary>
        /// Reverts intensity, mode, invert and this effect's blending-range parameter types in one
        /// call. Ease in and ease out are left alone and have their own commands.
        /// </summary>
        private void RevertAll()
        {
            var list = new List<PropertyType>(){
                PropertyType.Intensity,
                PropertyType.BlendMode,
                PropertyType.Invert
                }
                .Concat(EffectHelper.GetBlendingRangeParameters("BlendModeEffect"));
            _propertiesPanel.RevertEffect("BlendModeEffect", list, _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(PropertyType propertyType)
        {
            // Uses the revert setter instead of the blend-mode category setter used for changes.
            _propertiesPanel.RevertPropertyValue(propertyType, _propertySetterProvider.GetRevertPropertySetter());
        }

        #region Commands

        private ICommand _revertAllCommand;

        /// <summary>
        /// Created on first access and cached, so every binding receives the same command instance;
        /// the commands below follow the same pattern.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new DelegateCommand(RevertAll));

#pragma warning disable 067
        private ICommand _revertIntensityCommand;
        public ICommand RevertIntensityCommand => _revertIntensityCommand ?? (_revertIntensityCommand = new DelegateCommand(() => RevertProperty(PropertyType.Intensity)));

        private ICommand _revertInvertCommand;
        public ICommand RevertInvertCommand => _revertInvertCommand ?? (_revertInvertCommand = new DelegateCommand(() => RevertProperty(PropertyType.Invert)));

        private ICommand _revertModeCommand;
        public ICommand RevertModeCommand => _revertModeCommand ?? (_revertModeCommand = new DelegateCommand(() => RevertProperty(PropertyType.BlendMode)));

        private ICommand _revertEaseInCommand;

        public ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new DelegateCommand(() =>
        {
            // Ease values are reverted by effect name, with no property setter.
            _propertiesPanel.RevertEffectEaseIn("BlendModeEffect");
        }));

        private ICommand _revertEaseOutCommand;

        public ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new DelegateCommand(() =>
        {
            _propertiesPanel.RevertEffectEaseOut("BlendModeEffect");
        }));
#pragma warning restore 067
        #endregion

        /// <summary>
        /// Assigned once in the constructor and holds both BlendMode items and Separator entries.
        /// </summary>
        public ObservableCollection<IBlendMode> BlendModes { get; }


        #region Implementation of ILivePreviewable

        /// <summary>
        /// Set from outside. While true, BlendMode, IsBlendModeRevertable and SetBlendModeNull
        /// raise no PropertyChanged.
        /// </summary>
        public bool IsLivePreviewActive { get; set; }

        /// <summary>
        /// The assignment goes through the BlendMode setter, so the previewed mode is still sent to
        /// the panel; only the notification depends on IsLivePreviewActive.
        /// </summary>
        public void RunLivePreview(object livePreviewItem)
        {
            if (livePreviewItem is BlendMode blendMode)
                BlendMode = blendMode;
        }


        /// <summary>
        /// Delegates to the panel and changes no state of this view model.
        /// </summary>
        public void SyncLiveProperties()
        {
            // UI regeneration
            _propertiesPanel.ForceUIUpdate();
        }
        #endregion
    }
}
