/*
 * Backs the media matte panel. MediaMatteMode pairs a matte mode with its localized name for a
 * selector, and MediaMatteViewModel holds intensity, mode and ease-in/out values. User edits go
 * through the setters to the IPropertiesPanel, with intensity and mode using the live property
 * setter, while the Update methods load the editor's values and its indeterminate and revertable
 * state back in. Intensity is shown as 0–100 and sent to the panel as 0–1. While
 * IsLivePreviewActive is set, mode changes still reach the panel but their notifications are held
 * back; RunLivePreview and SyncLiveProperties drive that preview.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using InteropDependencies.Timeline;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.AttachedBehaviors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// Item type for the mode selector; RunLivePreview receives these and reads MatteMode.
    /// </summary>
    public class MediaMatteMode
    {
        private readonly MatteModes _matteMode;

        public MediaMatteMode(MatteModes matteMode)
        {
            _matteMode = matteMode;
        }

        /// <summary>
        /// The enum as an int, matching the int Mode property of the view model.
        /// </summary>
        public int MatteMode => (int)_matteMode;

        public string DisplayName => ToDisplayName();
        private string ToDisplayName()
        {
            switch (_matteMode)
            {
                case MatteModes.MatteAlpha:
                    return Resources.IDS_Matte_Alpha;

                case MatteModes.MatteAlphaInverted:
                    return Resources.IDS_Matte_Alpha_Invert;

                case MatteModes.MatteLuminance:
                    return Resources.IDS_Matte_Luminosity;

                case MatteModes.MatteLuminanceInverted:
                    return Resources.IDS_Matte_Luminosity_Invert;

                case MatteModes.MatteNone:
                    return Resources.IDS_Matte_None;

                // When unknown, initialize the name blank.
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// A view model of media matte effect which consists of:
    /// 1. Visual expandable detail area
    /// 2. Effect mode
    /// 3. All details of the effect properties
    /// 4. Any supporting bind-able commands
    /// </summary>
    public class MediaMatteViewModel : ViewModelBase, IMediaMatteViewModel, IHistoryFreezerProvider, ILivePreviewable
    {
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the setter passed with each change: GetPropertySetter(Live) for edits and
        /// GetRevertPropertySetter for reverts.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private double _intensity;
        /// <summary>
        /// Set only from UpdateRevertableProperties; the Intensity setter does not recompute it.
        /// </summary>
        private bool _isIntensityRevertable;

        /// <summary>
        /// Raw int of a MatteModes value; set to 0 directly when the mode is indeterminate.
        /// </summary>
        private int _mode;
        private bool _isModeRevertable;

        private double _easeIn;
        private double _easeOut;

        private ICommand _revertAllCommand;
        private ICommand _revertIntensityCommand;
        private ICommand _revertModeCommand;
        private ICommand _revertEaseInCommand;
        private ICommand _revertEaseOutCommand;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        public MediaMatteViewModel(IEffectModifier effectModifier,
                                   ITimelineSelectionState timelineSelectionState, 
                                   IPresetableEffectViewModel presetableEffectViewModel,
                                   IHistoryFreezer historyFreezer,
                                   IPropertiesPanel propertiesPanel,
                                   IGetPropertySetterProvider getPropertySetterProvider)
        {
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();

            // The selector offers four modes; MatteNone has a display name but is not in this
            // list.
            MediaMatteModes = new List<MediaMatteMode>
            {
                new MediaMatteMode(MatteModes.MatteAlpha),
                new MediaMatteMode(MatteModes.MatteAlphaInverted),
                new MediaMatteMode(MatteModes.MatteLuminance),
                new MediaMatteMode(MatteModes.MatteLuminanceInverted),
            };
        }
        
        public EffectDef EffectDef => EffectCollections.MediaMatteDef;

        public IEnumerable<MediaMatteMode> MediaMatteModes { get; }
        
        /// <summary>
        /// Set this value from 0 to 100, then automatically convert to 0-1.
        /// </summary>
        public double Intensity
        {
            get
            {
                return _intensity;
            }
            set
            {
                var propertyChanged = SetProperty(ref _intensity, value);
                if (propertyChanged)
                {
                    // The panel takes a fraction: 75 here is sent as 0.75.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.MatteIntensity, value / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Live));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get { return _isIntensityRevertable; }
            set { SetProperty(ref _isIntensityRevertable, value); }
        }

        public int Mode
        {
            get { return _mode; }
            set
            {
                // Compared by hand instead of with SetProperty so the notification below can be
                // withheld during a live preview; the panel is called only on a real change.
                if (_mode != value)
                {
                    _mode = value;
                    _propertiesPanel.ChangeEffectIntPropertyValue(PropertyType.MatteMode, value,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Live));
                }

                // Runs even when the value is unchanged, so any set outside a preview notifies the
                // view again.
                if (!IsLivePreviewActive)
                    OnPropertyChanged();
            }
        }

        public bool IsModeRevertable
        {
            get { return _isModeRevertable; }
            set
            {
                // Assigned without a change check; as with Mode, the notification is skipped
                // during a live preview.
                _isModeRevertable = value;
                
                if (!IsLivePreviewActive)
                    OnPropertyChanged();
            }
        }

        public double EaseIn
        {
            get { return _easeIn; }
            set
            {
                var propertyChanged = SetProperty(ref _easeIn, value);
                if (propertyChanged)
                {
                    // Ease values go to the panel under the effect name, and their revertable
                    // state is computed from the defaults rather than reported by the editor.
                    _propertiesPanel.ChangeEffectEaseIn("MediaMatte", _easeIn);
                    OnPropertyChanged("IsEaseInRevertable");
                }
            }
        }
        /// <summary>
        /// Revertable whenever EaseIn differs from the default by 1e-8 or more.
        /// </summary>
        public bool IsEaseInRevertable => !IsAlmostTheSame(EaseIn, EffectPropertiesDefines.EaseInDefault);

        public double EaseOut
        {
            get { return _easeOut; }
            set
            {
                var propertyChanged = SetProperty(ref _easeOut, value);
                if (propertyChanged)
                {
                    _propertiesPanel.ChangeEffectEaseOut("MediaMatte", _easeOut);
                    OnPropertyChanged("IsEaseOutRevertable");
                }
            }
        }
        public bool IsEaseOutRevertable => !IsAlmostTheSame(EaseOut, EffectPropertiesDefines.EaseOutDefault);

        private bool IsAlmostTheSame(double value, double defaultValue)
        {
            // For example, 0.5 and 0.5000000001 count as the same.
            return Math.Abs(value - defaultValue) < .00000001;
        }

        private void UpdateMode(bool isModeIndeterminate)
        {
            // An indeterminate mode resets the field to 0 without calling the panel; a determinate
            // one keeps its field value, and either way the view is notified unless a preview is
            // running.
            if (isModeIndeterminate)
            {
                _mode = 0;
            }

            if (!IsLivePreviewActive)
                OnPropertyChanged(nameof(Mode));
        }

        public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties)
        {
            UpdateMode(indeterminateProperties.Contains(PropertyType.MatteMode));
        }

        /// <summary>
        /// Shows the editor's intensity fraction as a percentage.
        /// </summary>
        public void UpdateDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // Goes through the setter, so a loaded value that differs is also sent back to the
            // panel: 0.4 from the editor becomes 40 here and 0.4 again for the panel.
            if (doubleProps.TryGetValue(PropertyType.MatteIntensity, out var intensity)) Intensity = intensity * 100;
        }

        /// <summary>
        /// Shows the editor's matte mode.
        /// </summary>
        public void UpdateIntProperties(IReadOnlyDictionary<PropertyType, int> intProps)
        {
            // Also goes through the setter: a changed mode is forwarded to the panel, and the view
            // is notified unless a live preview is active.
            if (intProps.TryGetValue(PropertyType.MatteMode, out var mode)) Mode = mode;
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Each flag is true only while its property is in the list; an empty list clears both.
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.MatteIntensity);
            IsModeRevertable = revertableProperties.Contains(PropertyType.MatteMode);
        }

        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            // Goes through the setters, so differing ease values are sent back to the panel and
            // their revertable notifications are raised.
            EaseIn = args.MediaMatteEaseIn;
            EaseOut = args.MediaMatteEaseOut;
        }

        #region --Revert--

        /// <summary>
        /// Reverts intensity and mode together through one RevertEffect call; ease-in and ease-out
        /// are not in the list and have their own revert commands.
        /// </summary>
        private void RevertAll()
        {
            var propertyList = new List<PropertyType>
            {
                PropertyType.MatteIntensity,
                PropertyType.MatteMode
            };

            _propertiesPanel.RevertEffect("MediaMatte", propertyList, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(PropertyType propertyType)
        {
            // Reverts one property for the intensity and mode commands; both revert paths pass the
            // revert setter rather than the live one.
            _propertiesPanel.RevertPropertyValue(propertyType, _getPropertySetterProvider.GetRevertPropertySetter());
        }
        #endregion

        #region --Command--
        /// <summary>
        /// Each command is created on first read and cached; none is given a can-execute delegate.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll));
        public ICommand RevertIntensityCommand => _revertIntensityCommand ?? (_revertIntensityCommand = new RelayCommand(() => RevertProperty(PropertyType.MatteIntensity)));
        public ICommand RevertModeCommand => _revertModeCommand ?? (_revertModeCommand = new RelayCommand(() => RevertProperty(PropertyType.MatteMode)));
        public ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new RelayCommand(() => _propertiesPanel.RevertEffectEaseIn("MediaMatte")));
        public ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new RelayCommand(() => _propertiesPanel.RevertEffectEaseOut("MediaMatte")));

        #endregion

        /// <summary>
        /// Set from outside; while true, mode notifications are withheld so that preview changes do
        /// not refresh the view.
        /// </summary>
        public bool IsLivePreviewActive { get; set; }
        public void RunLivePreview(object livePreviewItem)
        {
            // Only MediaMatteMode items are previewed; the chosen mode goes through Mode, so the
            // panel receives it with the live setter.
            if (livePreviewItem is MediaMatteMode mode)
            {
                Mode = mode.MatteMode;
            }
        }
        public void SyncLiveProperties()
        {
            // Leaves the refresh to the panel's ForceUIUpdate; nothing is notified from this
            // class.
            _propertiesPanel.ForceUIUpdate();
        }
    }
}
