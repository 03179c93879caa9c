/*
 * Shows a glow effect's intensity, radius and ease values for editing and forwards each edit to
 * IPropertiesPanel. The Update methods take the editor's values (intensity as a fraction) and
 * assign them through the setters. When SetProperty reports a change, the setters convert back and
 * pass the value on with a property setter. Revert commands restore one property, both properties,
 * or an ease value by effect name.
 */
using InteropDependencies.Effects;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public class GlowViewModel : ViewModelBase, IHistoryFreezerProvider
    {
        private double _intensity;
        private double _radius;
        private bool _isIntensityRevertable;
        private bool _isRadiusRevertable;
        private double _glowEaseIn;
        private double _glowEaseOut;
        /// <summary>
        /// The properties RevertGlow restores together; the ease values are not in this list.
        /// </summary>
        private List<PropertyType> _glowProperties = new List<PropertyType>() { PropertyType.GlowIntensity, PropertyType.GlowRadius };

        private ICommand _revertGlowCommand;
        private ICommand _revertRadiusCommand;
        private ICommand _revertIntensityCommand;
        private ICommand _revertGlowEaseInCommand;
        private ICommand _revertGlowEaseOutCommand;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IPropertiesPanel _propertiesPanel;

        public GlowViewModel(IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState, 
            IPresetableEffectViewModel presetableEffectViewModel, IHistoryFreezer historyFreezer, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider)
        {
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

            // Reads EffectDef, so it runs after _propertiesPanel is assigned.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);

            PropertiesExpander = new PropertiesExpander();
        }

        public IEffectModifier EffectModifier { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        public EffectDef EffectDef
        {
            get { return EffectCollections.GlowDef; }
        }

        public double Intensity
        {
            get { return _intensity; }
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    // Percent to fraction: 40 is sent as 0.4.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.GlowIntensity, value / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public double Radius
        {
            get { return _radius; }
            set
            {
                if (SetProperty(ref _radius, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.GlowRadius, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get { return _isIntensityRevertable; }
            set { SetProperty(ref _isIntensityRevertable, value); }
        }

        public bool IsRadiusRevertable
        {
            get { return _isRadiusRevertable; }
            set { SetProperty(ref _isRadiusRevertable, value); }
        }

        /// <summary>
        /// Computed on each read by comparing against the default, with no stored flag. The
        /// GlowEaseIn setter raises the notification for it.
        /// </summary>
        public bool IsGlowEaseInRevertable
        {
            get { return GlowEaseIn != EffectPropertiesDefines.EaseInDefault; }
        }

        /// <summary>
        /// Same comparison as for ease-in, against the ease-out default.
        /// </summary>
        public bool IsGlowEaseOutRevertable
        {
            get { return GlowEaseOut != EffectPropertiesDefines.EaseOutDefault; }
        }

        public double GlowEaseIn
        {
            get { return _glowEaseIn; }
            set
            {
                if (SetProperty(ref _glowEaseIn, value))
                {
                    // Ease values go by effect name, with no property setter.
                    _propertiesPanel.ChangeEffectEaseIn("Glow", _glowEaseIn);
                    OnPropertyChanged("IsGlowEaseInRevertable");
                }
            }
        }

        public double GlowEaseOut
        {
            get { return _glowEaseOut; }
            set
            {
                if (SetProperty(ref _glowEaseOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut("Glow", _glowEaseOut);
                    OnPropertyChanged("IsGlowEaseOutRevertable");
                }
            }
        }

        public IHistoryFreezer HistoryFreezer { get; }

        public ICommand RevertGlowCommand
        {
            // Created on first access and cached. No CanExecute predicate is passed to
            // RelayCommand.
            get { return _revertGlowCommand ?? (_revertGlowCommand = new RelayCommand(RevertGlow)); }
        }

        private void RevertGlow()
        {
            _propertiesPanel.RevertEffect("Glow", _glowProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public ICommand RevertRadiusCommand
        {
            // The lambda fixes which property this command reverts.
            get { return _revertRadiusCommand ?? (_revertRadiusCommand = new RelayCommand(() => RevertGlowProperty(PropertyType.GlowRadius))); }
        }

        public ICommand RevertIntensityCommand
        {
            get { return _revertIntensityCommand ?? (_revertIntensityCommand = new RelayCommand(() => RevertGlowProperty(PropertyType.GlowIntensity))); }
        }

        public ICommand RevertGlowEaseInCommand
        {
            get { return _revertGlowEaseInCommand ?? (_revertGlowEaseInCommand = new RelayCommand(RevertGlowEaseIn)); }
        }

        public ICommand RevertGlowEaseOutCommand
        {
            get { return _revertGlowEaseOutCommand ?? (_revertGlowEaseOutCommand = new RelayCommand(RevertGlowEaseOut)); }
        }

        private void RevertGlowProperty(PropertyType propertyType)
        {
            _propertiesPanel.RevertPropertyValue(propertyType, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Shows the editor's values: the intensity fraction as a percentage, the radius as it is.
        /// </summary>
        public void UpdateGlowDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // Fraction to percent: 0.4 becomes 40. Values that differ from the current ones are
            // also sent back through the setter.
            if (doubleProps.TryGetValue(PropertyType.GlowIntensity, out var intensity)) Intensity = intensity * 100;
            if (doubleProps.TryGetValue(PropertyType.GlowRadius, out var radius)) Radius = radius;
        }

        /// <summary>
        /// Only intensity and radius come from the list; the ease flags follow from their default
        /// comparisons.
        /// </summary>
        public void UpdateGlowRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.GlowIntensity);
            IsRadiusRevertable = revertableProperties.Contains(PropertyType.GlowRadius);
        }

        private void RevertGlowEaseIn()
        {
            _propertiesPanel.RevertEffectEaseIn("Glow");
        }

        private void RevertGlowEaseOut()
        {
            _propertiesPanel.RevertEffectEaseOut("Glow");
        }

        /// <summary>
        /// Sets only the values. The revertable ease flags update through the setters'
        /// notifications, and only when a value actually changes.
        /// </summary>
        public void UpdateGlowEaseInOutProperties(EaseInOutEventArgs args)
        {
            GlowEaseIn = args.GlowEaseIn;
            GlowEaseOut = args.GlowEaseOut;
        }
    }
}
