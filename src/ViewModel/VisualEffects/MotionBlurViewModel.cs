/*
 * Backs the motion blur panel, whose one effect setting is intensity. The Intensity setter shows
 * 0–100 and sends the panel a 0–1 fraction with the live property setter, while
 * UpdateDoubleProperties and UpdateRevertableProperties load the editor's value and revert state
 * back in. Reverting goes through RevertEffect for the intensity property with the revert setter.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// A view model of motion blur effect which consists of:
    /// 1. Visual expandable detail area
    /// 2. Effect mode
    /// 3. All details of the effect properties
    /// 4. Any supporting bind-able commands
    /// </summary>
    public class MotionBlurViewModel : ViewModelBase, IMotionBlurViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private double _intensity;
        /// <summary>
        /// Set only by UpdateRevertableProperties; the Intensity setter raises its notification
        /// again but does not change it.
        /// </summary>
        private bool _isIntensityRevertable;

        private ICommand _revertMotionBlurCommand;


        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IEffectModifier EffectModifier { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IHistoryFreezer HistoryFreezer { get; }

        public MotionBlurViewModel(ITimelineSelectionState timelineSelectionState,
                                   IPropertiesPanel propertiesPanel,
                                   IGetPropertySetterProvider getPropertySetter,
                                   IHistoryFreezer historyFreezer,
                                   IEffectModifier effectModifier, 
                                   IPresetableEffectViewModel presetableEffectViewmodel)                 
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewmodel ?? throw new ArgumentNullException(nameof(presetableEffectViewmodel));

            // Built here from the same panel and this effect's definition rather than injected.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();

        }
        
        public EffectDef EffectDef => EffectCollections.MotionBlurDef;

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
                    // The panel takes a fraction: 25 here is sent as 0.25.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.MotionBlurIntensity, value / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Live));
                    // Raised after every real intensity change, although the flag keeps the value
                    // the editor last reported.
                    OnPropertyChanged("IsIntensityRevertable");
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get { return _isIntensityRevertable; }
            set { SetProperty(ref _isIntensityRevertable, value); }
        }

        #region --Command--

        /// <summary>
        /// Runs RevertMotionBlur, which reverts through RevertEffect rather than a single property
        /// reset.
        /// </summary>
        public ICommand RevertMotionBlurCommand => _revertMotionBlurCommand ?? (_revertMotionBlurCommand =
            new RelayCommand(() => RevertMotionBlur(), () => true));
        #endregion

        #region --Method--
        /// <summary>
        /// Shows the editor's intensity fraction as a percentage.
        /// </summary>
        public void UpdateDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // Goes through the setter, so a changed value is also sent back to the panel: 0.6 from
            // the editor shows as 60 and returns as 0.6.
            if (doubleProps.TryGetValue(PropertyType.MotionBlurIntensity, out var intensity)) Intensity = intensity * 100;
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // True only while intensity is in the list; an empty list clears it.
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.MotionBlurIntensity);
        }

        /// <summary>
        /// Reverts the whole effect entry limited to intensity.
        /// </summary>
        private void RevertMotionBlur()
        {
            // A one-item list, so RevertEffect resets only intensity for the MotionBlur entry.
            var propertyList = new List<PropertyType>
            {
                PropertyType.MotionBlurIntensity
            };

            _propertiesPanel.RevertEffect("MotionBlur", propertyList, _getPropertySetterProvider.GetRevertPropertySetter());
        }
        #endregion
    }
}
