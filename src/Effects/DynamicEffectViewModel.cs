/*
 * Presents one effect's editable parameters in the properties panel and forwards every edit to the
 * IPropertiesPanel gate, with each call keyed by the effect definition's ModelName. The
 * constructor turns each DynamicProperty into a DynamicPropertyViewModel whose change and revert
 * callbacks call the gate. Later, UpdateProperties and UpdateEasingData write incoming values onto
 * those same view models and onto the ease fields. HasRevertibleProperties combines the
 * per-property revert flags with the two ease flags. Every place that can change those flags
 * raises its change notification, so the revert-all command's CanExecute stays current.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Prism.Mvvm;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.DynamicProperties;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.Effects
{
    public class DynamicEffectViewModel : BindableBase
    {
        private readonly IPropertiesPanel _propertiesPanelGate;
        private readonly IHistoryFreezer _historyFreezer;
        private readonly IColorPickerStateViewModel _colorPickerStateViewModel;
        private readonly IGetPropertySetterProvider _propertySetterProvider;
        private readonly IThemeColorPaletteFactory _themeColorPaletteFactory;

        /// <summary>
        /// These command fields start as null and are filled the first time their property getter
        /// runs, so each command is created once and then reused.
        /// </summary>
        private ICommand _revertEffectPropertiesCommand;
        private bool _isEasingSupported;
        private double _easeIn;
        private double _easeOut;
        private bool _isEaseInRevertible;
        private bool _isEaseOutRevertible;
        private ICommand _revertEaseInCommand;
        private ICommand _revertEaseOutCommand;

        public PropertiesEffectDef EffectDef { get; }
        /// <summary>
        /// Filled once by the constructor; UpdateProperties changes values in place and never adds
        /// or removes entries.
        /// </summary>
        public ObservableCollection<DynamicPropertyViewModel> Properties { get; } = new ObservableCollection<DynamicPropertyViewModel>();
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IEffectModifier EffectModifier { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public DynamicEffectViewModel(PropertiesEffectDef effectDef, IPropertiesPanel propertiesPanelGate,
                                      ITimelineSelectionState timelineSelectionState, IHistoryFreezer historyFreezer, IEffectModifier effectModifier,
                                      IColorPickerStateViewModel colorPickerStateViewModel, IGetPropertySetterProvider propertySetterProvider,
                                      IPresetableEffectViewModel presetableEffectViewModel, IThemeColorPaletteFactory themeColorPaletteFactory)
        {
            EffectDef = effectDef ?? throw new ArgumentNullException(nameof(effectDef));
            _propertiesPanelGate = propertiesPanelGate ?? throw new ArgumentNullException(nameof(propertiesPanelGate));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _historyFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            _colorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            _themeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PropertiesExpander = new PropertiesExpander();
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanelGate, EffectDef);
            // This call must come after the field assignments because it passes _historyFreezer,
            // _colorPickerStateViewModel and _themeColorPaletteFactory by value into each new
            // DynamicPropertyViewModel.
            CreateProperties(effectDef.Properties);
        }

        /// <summary>
        /// Worked out again from ModelName on every read; nothing is cached.
        /// </summary>
        public string DisplayName { get { return EffectDisplayNameFinder.FromModelName(EffectDef.ModelName); } }

        public bool HasRevertibleProperties
        {
            get
            {
                // Returns false only when there are no revertible properties, including an empty
                // list, and both ease flags are off.
                return Properties.Any(p => p.IsRevertible) || IsEaseInRevertible || IsEaseOutRevertible;
            }
        }

        private void RevertEffectProperties()
        {
            _propertiesPanelGate.RevertAllEffectProperties(EffectDef.ModelName, _propertySetterProvider.GetRevertPropertySetter());
        }

        public ICommand RevertEffectPropertiesCommand
        {
            get
            {
                // Prism's ObservesCanExecute re-reads HasRevertibleProperties whenever a
                // PropertyChanged for that name is raised, which is why CreateProperties,
                // UpdateProperties and the ease-revertible setters raise it.
                return _revertEffectPropertiesCommand ??
                       (_revertEffectPropertiesCommand = new DelegateCommand(RevertEffectProperties).ObservesCanExecute(() => HasRevertibleProperties));
            }
        }

        private void CreateProperties(IEnumerable<DynamicProperty> newProperties)
        {
            foreach (var property in newProperties)
            {
                // Each lambda captures the DynamicProperty of its own iteration, so a change or
                // revert goes to the gate for that property alone; a change uses the
                // EffectsControl setter and a revert uses the revert setter.
                var dynamicPropertyViewModel = new DynamicPropertyViewModel(property,
                    () =>
                    {
                        _propertiesPanelGate.ChangeEffectPropertyValue(EffectDef.ModelName, property, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectsControl));
                    },
                    () =>
                    {
                        _propertiesPanelGate.RevertEffectPropertyValue(EffectDef.ModelName, property, _propertySetterProvider.GetRevertPropertySetter());
                    },
                    _historyFreezer, _colorPickerStateViewModel, _themeColorPaletteFactory)
                {
                    IsRevertible = property.IsRevertible,
                };
                Properties.Add(dynamicPropertyViewModel);
            }
            // Raised so the revert-all command re-checks CanExecute now that the initial flags are
            // known.
            RaisePropertyChanged("HasRevertibleProperties");
        }

        public void UpdateProperties(IEnumerable<DynamicProperty> properties)
        {
            foreach (DynamicPropertyViewModel property in Properties)
            {
                // Names are compared ignoring case, so "Size" matches "size"; if several incoming
                // properties share a name, the first one wins.
                IEnumerable<DynamicProperty> newPropertVal = properties.Where(prop => prop.Name.Equals(property.Name, StringComparison.OrdinalIgnoreCase));
                // View models with no matching incoming property keep their current value and
                // revert flag, and incoming properties with no view model are ignored.
                if (newPropertVal.Any())
                {
                    DynamicProperty propertyValue = newPropertVal.First();
                    property.Value = propertyValue.Value;
                    property.IsRevertible = propertyValue.IsRevertible;
                }
            }
            RaisePropertyChanged("HasRevertibleProperties");
        }

        public bool IsEasingSupported
        {
            get { return _isEasingSupported; }
            set { SetProperty(ref _isEasingSupported, value); }
        }

        public double EaseIn
        {
            get { return _easeIn; }
            set
            {
                // The gate is called only when SetProperty reports a real change, so setting the
                // same value again sends nothing.
                if (SetProperty(ref _easeIn, value))
                    _propertiesPanelGate.ChangeEffectEaseIn(EffectDef.ModelName, _easeIn);
            }
        }

        public double EaseOut
        {
            get { return _easeOut; }
            set
            {
                if (SetProperty(ref _easeOut, value))
                    _propertiesPanelGate.ChangeEffectEaseOut(EffectDef.ModelName, _easeOut);
            }
        }

        public bool IsEaseInRevertible
        {
            get { return _isEaseInRevertible; }
            set
            {
                // Notifies the combined flag only on an actual change, which keeps the revert-all
                // command's enabled state in step.
                if (SetProperty(ref _isEaseInRevertible, value))
                    RaisePropertyChanged(nameof(HasRevertibleProperties));
            }
        }

        public bool IsEaseOutRevertible
        {
            get { return _isEaseOutRevertible; }
            set
            {
                if (SetProperty(ref _isEaseOutRevertible, value))
                    RaisePropertyChanged(nameof(HasRevertibleProperties));
            }
        }

        /// <summary>
        /// Because the values go through the EaseIn and EaseOut setters, an incoming value that
        /// differs from the current one is also sent back to the gate.
        /// </summary>
        public void UpdateEasingData(EffectEasingData effectEasingData)
        {
            IsEasingSupported = effectEasingData.IsEasingSupported;
            EaseIn = effectEasingData.EaseInSeconds;
            EaseOut = effectEasingData.EaseOutSeconds;
            IsEaseInRevertible = effectEasingData.IsEaseInRevertible;
            IsEaseOutRevertible = effectEasingData.IsEaseOutRevertible;
        }

        private void RevertEaseIn()
        {
            _propertiesPanelGate.RevertEffectEaseIn(EffectDef.ModelName);
        }

        /// <summary>
        /// Created without a CanExecute delegate, so this command stays enabled whatever
        /// IsEaseInRevertible says; RevertEaseOutCommand below works the same way.
        /// </summary>
        public ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new DelegateCommand(RevertEaseIn));

        private void RevertEaseOut()
        {
            _propertiesPanelGate.RevertEffectEaseOut(EffectDef.ModelName);
        }

        public ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new DelegateCommand(RevertEaseOut));
    }
}
